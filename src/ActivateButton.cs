/*
 * Shows the serialized object btn whenever Activate is called.
 */
using UnityEngine;

public class ActivateButton : MonoBehaviour
{
    [SerializeField]
    private GameObject btn;

    public void Activate()
    {
        btn.SetActive(true);
    }

}
