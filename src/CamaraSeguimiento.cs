using UnityEngine;

public class CamaraSeguimiento : MonoBehaviour
{
    [SerializeField]
    private GameObject Player;
    // Start is called before the first frame update
    void Start()
    {
        Player=GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        // Keeps z one unit behind the player so the player stays in front of the camera.
        if(Player!=null)
        transform.position = Player.transform.position + new Vector3(0, 0, -1);
    }
}
