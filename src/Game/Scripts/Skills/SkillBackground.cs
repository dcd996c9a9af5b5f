/*
 * Shows at most one of four colored children on this object. Each Enable method turns all four
 * off, activates this object and turns one back on. Disable hides this object and all four
 * children, so colors never stack.
 */
using UnityEngine;

public class SkillBackground : MonoBehaviour
{
    public GameObject red;
    public GameObject blue;
    public GameObject green;
    public GameObject grey;

    private void DisableAll()
    {
        red.SetActive(false);
        blue.SetActive(false);
        green.SetActive(false);
        grey.SetActive(false);
    }

    public void Disable()
    {
        gameObject.SetActive(false);
        DisableAll();
    }

    public void EnableRed()
    {
        DisableAll();
        gameObject.SetActive(true);
        red.SetActive(true);
    }

    public void EnableBlue()
    {
        DisableAll();
        gameObject.SetActive(true);
        blue.SetActive(true);
    }

    public void EnableGreen()
    {
        DisableAll();
        gameObject.SetActive(true);
        green.SetActive(true);
    }

    public void EnableGrey()
    {
        DisableAll();
        gameObject.SetActive(true);
        grey.SetActive(true);
    }
}
