/*
 * Drives an enemy that patrols a loop of waypoints on a NavMesh, always turns toward the player,
 * and chases and shoots once the player is within 80 units. Start adds the object to the
 * GameControl enemies list and death removes it, so the list holds the living bots.
 * OnCollisionEnter lowers Hp on hits; Update reads Hp, and when it falls to zero it bumps the
 * shared kill count, pays 100 into the player's static Money and destroys the bot.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class BotAim : MonoBehaviour
{
    public float Hp;
    public GameObject player;
    /// <summary>
    /// Shared by every BotAim instance; the player script shows its bridge objects once this
    /// reaches 36.
    /// </summary>
    public static float kill;
    public Text MonetkyText;
    public GameObject hole;
    public Transform bullet;
    int Zizn=2;
    public Transform BotRoot;
    public GameObject BotLookPivot;
    private GameObject gameControl;
    /// <summary>
    /// Read through currentPoint every frame, so the array must be non-empty with no null slots.
    /// </summary>
    public GameObject[] points = new GameObject[8];
    // целое число, в котором будет храниться индекс текущей цели
    public int currentPoint;
    private float strikeTimer = 1.0f;
    public float shotTimer;

    private void Start()
    {
        gameControl = GameObject.Find("GameControl");
        gameControl.GetComponent<GameControl>().enemies.Add(this.gameObject);
    }

    private void OnCollisionEnter(Collision other)
    {
        // Pula costs 5 Hp and pula2 costs 2, and both destroy the projectile; PulaBota costs 2 and
        // leaves it in place. Hp is not set in this class, so its starting value comes from the
        // inspector.
        if(other.gameObject.tag == "Pula" ){ Hp -=5; Destroy(other.gameObject);}
        if(other.gameObject.tag == "pula2" ){ Hp -=2; Destroy(other.gameObject);}
        if(other.gameObject.tag == "PulaBota" ){ Hp -=2;}
    }

    private void Update()
    {
        hole.transform.LookAt(player.transform.position);
        BotLookPivot.transform.LookAt(player.transform.position);
        float distanceToPlayer = Vector3.Distance(transform.position, player.transform.position);
        if(Hp<=0)
        {
            gameControl.GetComponent<GameControl>().enemies.Remove(this.gameObject);
            kill++;
            GodPlayerCodw.Money+=100;
            Debug.Log(GodPlayerCodw.Money);
            // Destroy takes effect at the end of the frame, so the rest of Update still runs once;
            // the Hp>0 guard below keeps the dying bot from moving or firing.
            Destroy(this.gameObject);
        }
        else
        {
            GetComponent<UnityEngine.AI.NavMeshAgent>().speed = 6f;
        }
        float distanceToPoint  = Vector3.Distance(transform.position,points[currentPoint].transform.position);
        if(Hp>0)
        {
            // Runs before the range check below, so inside 80 units the speed stays 7.5 while the
            // destination is replaced by the player. At 50 units the bot chases at 7.5, and the
            // waypoint index can still advance; at 2 units it keeps the 6 set above.
            if(distanceToPlayer >3)
            {
                GetComponent<UnityEngine.AI.NavMeshAgent>().speed = 7.5f;
                GetComponent<UnityEngine.AI.NavMeshAgent>().destination = points[currentPoint].transform.position;
                if (distanceToPoint  < 30)
                {
                    // увеличиваем индекс необходимой точки
                    currentPoint++;
                    Debug.Log(currentPoint );
                    // если индекс указывает за пределы массива, возвращаем обратно
                    if (currentPoint > points.Length-1)
                    {
                        currentPoint = 0;
                    }
                }
            }
            if(distanceToPlayer<80)
            {
                GetComponent<UnityEngine.AI.NavMeshAgent>().destination = player.transform.position;
                hole.transform.LookAt(player.transform.position);
                BotLookPivot.transform.LookAt(player.transform.position);
                // таймер выстрела
                shotTimer += Time.deltaTime;
                // если таймер больше определённой константы
                if (shotTimer > 1)
                {
                    // заставляем врага выстрелить
                    Transform shot = Instantiate(bullet, hole.transform.position, hole.transform.rotation);
                    // Bullets are removed after 3 seconds, and resetting shotTimer limits the bot
                    // to one shot per second while the player is in range.
                    shot.GetComponent<Rigidbody>().AddForce(hole.transform.forward * 6150);
                    Destroy(shot.gameObject, 3);
                    shotTimer = 0;
                }
            }
            else
            {
                GetComponent<UnityEngine.AI.NavMeshAgent>().destination = points[currentPoint].transform.position;
                distanceToPoint  = Vector3.Distance(transform.position,points[currentPoint].transform.position);
                // если агент подбежал к точке достаточно близко
                if (distanceToPoint  < 3)
                {
                    // увеличиваем индекс необходимой точки
                    currentPoint++;
                    // если индекс указывает за пределы массива, возвращаем обратно
                    if (currentPoint > points.Length-1)
                    {
                        currentPoint = 0;
                    }
                }
            }
        }
    }
}
