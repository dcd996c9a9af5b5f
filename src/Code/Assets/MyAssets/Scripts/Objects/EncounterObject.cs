/*
 * Opens the encounter modal when a collider tagged "Interactable Object" enters this trigger, but
 * ignores every contact while the wave number is 0.
 */
using UnityEngine;

public class EncounterObject : MonoBehaviour
{
    public EncounterModal encounterModal;

    private WaveManager waveManager;

    void Start()
    {
        waveManager = ReferenceManager.waveManager;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (waveManager.GetWaveNumber() == 0) {
            return;
        }

        // The tag must match exactly; the collider's InteractableObject component is handed to the
        // modal's Render.
        if (col.gameObject.tag == "Interactable Object") {
            Encounter(col.gameObject.GetComponent<InteractableObject>());
        }
    }

    void Encounter(InteractableObject obj) {
        encounterModal.Render(obj);
    }
}
