using UnityEngine;

/// <summary>
/// Health of the player or an enemy. An enemy at 0 dies: its XP goes to the player, its
/// ItemDropper drops and its DotSpawner spawns. The player at 0 ends the game, unless a revive
/// heals it once.
/// </summary>
public class HealthPoints : MonoBehaviour
{
    public int healthPoints = 1;

    private int maxHealthPoints;
    private GameController gameController;

    void Start()
    {
        this.maxHealthPoints = this.healthPoints;
        this.gameController = GameController.INSTANCE;
    }

    public void Decrease(int damage)
    {
        if (this.healthPoints <= 0)
        {
            return;
        }

        bool isPlayer = this.tag.Equals("Player");
        if (isPlayer && this.gameController.Player.IsActive(Item.INVULNERABLE))
        {
            return;
        }

        this.healthPoints -= damage;
        if (this.healthPoints > 0)
        {
            return;
        }

        if (!isPlayer)
        {
            Die();
        }
        // In the tutorial the player stays at 0 and lives on.
        else if (this.gameController.Player.TutorialSuceeded)
        {
            if (this.gameController.Player.IsActive(Item.REVIVE))
            {
                this.healthPoints = this.maxHealthPoints;
                this.gameController.Player.RemoveItem(Item.REVIVE);
                this.gameController.InitActiveItems();
            }
            else
            {
                this.gameController.GameOver();
            }
        }
    }

    private void Die()
    {
        XP xp = GetComponent<XP>();
        if (xp != null)
        {
            this.gameController.AddXP(xp.xp);
        }

        ItemDropper itemDropper = GetComponent<ItemDropper>();
        if (itemDropper != null)
        {
            itemDropper.Drop();
        }

        DotSpawner dotSpawner = GetComponent<DotSpawner>();
        if (dotSpawner != null)
        {
            dotSpawner.Spawn();
        }

        Destroy(this.gameObject);
    }

    /// <summary>
    /// An invulnerable player destroys the enemies it touches.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision)
    {
        HealthPoints enemy = collision.gameObject.GetComponent<HealthPoints>();
        if (enemy != null && this.tag.Equals("Player") && this.gameController.Player.IsActive(Item.INVULNERABLE))
        {
            enemy.Decrease(enemy.healthPoints);
        }
    }
}
