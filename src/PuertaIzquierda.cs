/*
 * Fires the DesvanecimientoIzquierda trigger on its assigned Animator when StartAnim is called.
 */
using UnityEngine;

public class PuertaIzquierda : MonoBehaviour
{
    [SerializeField] private Animator anim;


    public void StartAnim() {
        anim.SetTrigger("DesvanecimientoIzquierda");
    }
}
