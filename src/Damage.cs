/*
 * When it collides with an object whose tag is listed, takes health points from that object and,
 * if destroy is set, removes itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class Damage : MonoBehaviour
{
    public List<string> targetGameObjectTag;
    public int damage = 1;
    public bool destroy = true;

    public GameController gameController;

    // Use this for initialization
    void Start()
    {
        this.gameController = GameController.INSTANCE;
    }

    // Update is called once per frame
    void Update()
    {



    }

    void OnCollisionEnter2D(Collision2D collision)
    {       
        foreach (string t in targetGameObjectTag)
        {
            if (t.Equals(collision.gameObject.tag))
            {
                // The colliding object is expected to carry a HealthPoints component.
                HealthPoints hp = collision.gameObject.GetComponent<HealthPoints>();
                int damage = this.damage;

                // show warning on first hit
                if (t.Equals("Player") && !this.gameController.Player.TutorialSuceeded)
                {
                    GameObject.FindGameObjectWithTag("Tutorial").GetComponent<TutorialController>().DisplayEnemyWarning();
                    damage = hp.healthPoints == 0 ? 0:1;
                }

                hp.Decrease(damage);

                if (this.destroy)
                {
                    Destroy(this.gameObject);
                }
            }
        }
    }
}
