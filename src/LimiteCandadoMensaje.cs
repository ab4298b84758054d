/*
 * Shows a message frame with the configured text while the player stands in this trigger without
 * the matching item. Each frame the object's tag picks which Player flag counts as that item. Any
 * collider leaving the trigger hides the frame and clears the text.
 */
using UnityEngine;
using TMPro;

public class LimiteCandadoMensaje : MonoBehaviour
{
    [SerializeField]
    private GameObject marco;
    [SerializeField]
    private TextMeshProUGUI tmpPro;
    [SerializeField]
    private string frase;
    
    /// <summary>
    /// True when the player holds the item that this object's tag asks for, refreshed every frame
    /// by AsignarLlave.
    /// </summary>
    private bool estadoLlave;
    private Player player;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        Debug.Log(this.gameObject.tag);
    }

    // Update is called once per frame
    void Update()
    {
        AsignarLlave();
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        // Once the flag is true, the frame is no longer shown, but a frame already showing stays
        // until a collider leaves.
        if (collision.CompareTag("Player")&&!estadoLlave)
        {
            marco.SetActive(true);
            tmpPro.SetText(frase);
        }
        
    }

    private void AsignarLlave()
    {
        // The tag selects the flag. For a tag outside these cases estadoLlave keeps its starting
        // false, so the message always shows.
        switch (this.gameObject.tag)
        {
            case "LimiteConMensajeCandadoVerde":
                estadoLlave = player.estadoVerde;
                break;
            case "LimiteConMensajeCandadoRojo":
                estadoLlave = player.estadoRojo;
                break;
            case "LimiteConMensajeCandadoNaranja":
                estadoLlave = player.estadoNaranja;
                break;
            case "LimiteConMensajeCandadoAmarillo":
                estadoLlave = player.estadoAmarillo;
                break;
            case "LimiteConMensajeCelda":
                estadoLlave = player.estadoAzul;
                break;
            case "LimiteConMensajeRecursos":
                estadoLlave = player.estadomedicina;
                break;
            case "LimiteConMensajeSuperiorPermiso":
                estadoLlave = player.estadolibro;
                break;

        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        // Any collider leaving hides the frame, not only the player.
        marco.SetActive(false);
        tmpPro.SetText("");
    }
}
