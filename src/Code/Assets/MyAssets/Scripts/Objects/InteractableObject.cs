/*
 * Holds an encounterable object's name, accept text and special flag; Start copies its
 * SpriteRenderer's sprite into image.
 */
using UnityEngine;

public class InteractableObject : MonoBehaviour
{
    public string objectName = string.Empty;
    public string acceptText = string.Empty;
    public bool special;

    [HideInInspector] public Sprite image;
    private SpriteRenderer _renderer;

    void Start()
    {
        _renderer = GetComponent<SpriteRenderer>();
        image = _renderer.sprite;
    }
}
