using UnityEngine;

//clase que habilita el Objeto del UI cuando se hace click
public class ShowOnClick : MonoBehaviour
{
    //variable para conectar en el InspectoreWindow el objeto que se habilitara
    public GameObject showObject;
    
    public void magicClick() //metodo que sera activado con el evento OnClick()
    {
        // Repeat clicks are harmless; it stays hidden while a parent is inactive.
        showObject.SetActive(true);
    }
}
