/*
 * Fires the DesvanecimientoDerecho trigger on its assigned Animator when StartAnim is called.
 */
using UnityEngine;

public class PuertaDerecha : MonoBehaviour
{
    [SerializeField] private Animator anim;


    public void StartAnim() {
        anim.SetTrigger("DesvanecimientoDerecho");
    }
}
