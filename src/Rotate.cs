using UnityEngine;

/// <summary>
/// Points this object's right axis at the mouse cursor every frame and exposes the unit direction.
/// </summary>
public class Rotate : MonoBehaviour
{
    [SerializeField] private Camera cam;

    private Vector2 mousePos;
    [HideInInspector] public Vector2 direc;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        AimAtCursor();
    }

    private void AimAtCursor() {
        mousePos = cam.ScreenToWorldPoint(Input.mousePosition); //coordenadas de cursor
        // Zero when the cursor sits exactly on the pivot; normalized then yields a zero vector.
        direc = new Vector2(mousePos.x - transform.position.x, mousePos.y - transform.position.y).normalized; //obtenemos direccion
        transform.right = direc; //rotamos pivote
    }

    public float Angle() { //Devuelve el angulo necesario para que el player mire a cursor
        float AngleRad = Mathf.Atan2(direc.y, direc.x);
        // Atan2 angle in degrees shifted by -90 so a sprite facing up aligns; cursor straight
        // right gives 0 - 90 = -90.
        return Mathf.Rad2Deg * AngleRad - 90f;
    }

}
