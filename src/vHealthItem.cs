/*
 * Restores health to a Player-tagged collider that enters this trigger, then destroys itself; if
 * health is already full, it sends a ShowText message and stays.
 */
using Invector;
using UnityEngine;

public class vHealthItem : MonoBehaviour
{
    [Tooltip("How much health will be recovery")]
    public float value = 0;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag.Equals("Player"))
        {
            var m_character = other.GetComponent<vCharacter>();
            var newHealth = m_character.currentHealth + value;
            if (m_character.currentHealth < m_character.maxHealth)
            {
                // With 90 of 100 health and value 25, health becomes 100, not 115.
                m_character.currentHealth = Mathf.Clamp(newHealth, 0, m_character.maxHealth);

                Destroy(this.gameObject);
            }
            else
                other.SendMessage("ShowText", "Health is Full", SendMessageOptions.DontRequireReceiver);
        }
    }
}
