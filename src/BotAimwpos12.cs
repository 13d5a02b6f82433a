/*
 * Drives the first-wave enemy, which patrols waypoints at speed 7.5 while the player is more than
 * 80 units away. Inside that range it heads for the player at speed 8 and fires once per second.
 * Start fixes Hp at 100 and registers with GameControl; on death the bot unregisters, adds 300 to
 * the player's Money and increments the static BazaKille. Past 12 kills, that count makes the
 * player script show the next message and wakes the BotAimwpos bots.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class BotAimwpos12 : MonoBehaviour
{
    public static float HealthCopy;
    public float Hp;
    public GameObject player;
    public static float kill;
    public Text MonetkyText;
    int Zizn=2;
    public GameObject hole;
    public Transform bullet;
    public Transform BotRoot;
    public GameObject BotLookPivot;
    private GameObject gameControl;
    public GameObject[] points = new GameObject[9];
    /// <summary>
    /// Shared by every instance and zeroed in the player's Start; a value above 12 unlocks the
    /// second enemy type.
    /// </summary>
    public static float BazaKille ;
    // целое число, в котором будет храниться индекс текущей цели
    public int currentPoint;
    private float strikeTimer = 1.0f;
    public float shotTimer;

    private void Start()
    {
        Hp=100;HealthCopy=100;
        gameControl = GameObject.Find("GameControl");
        gameControl.GetComponent<GameControl>().enemies.Add(this.gameObject);
    }

    private void OnCollisionEnter(Collision other)
    {
        // Each Pula or pula2 hit takes 5 of the 100 Hp and destroys the projectile, so 20 such
        // hits kill; PulaBota takes 2 and leaves the projectile in place.
        if(other.gameObject.tag == "Pula" ){ Hp -=5; Destroy(other.gameObject);}
        if(other.gameObject.tag == "pula2" ){ Hp -=5; Destroy(other.gameObject);}
        if(other.gameObject.tag == "PulaBota" ){ Hp -=2;}
    }

    private void Update()
    {
        hole.transform.LookAt(player.transform.position);
        BotLookPivot.transform.LookAt(player.transform.position);
        // Measured once at the start of the frame; the else branch below measures again because
        // the first branch may already have advanced currentPoint.
        float distanceToPoint  = Vector3.Distance(transform.position,points[currentPoint].transform.position);
        float distanceToPlayer = Vector3.Distance(transform.position, player.transform.position);
        if(Hp<=0)
        {
            gameControl.GetComponent<GameControl>().enemies.Remove(this.gameObject);BazaKille+=1;
            GodPlayerCodw .Money+=300;
            Debug.Log(GodPlayerCodw.Money);
            Destroy(this.gameObject);
        }
        else
        {
            // The chase branch sets no speed, so this 8 is the chasing speed; the patrol branch
            // lowers it to 7.5.
            GetComponent<UnityEngine.AI.NavMeshAgent>().speed = 8f;
        }
        if(Hp>0)
        {
            // Beyond 80 units, both this block and the else below run: this one may advance the
            // index using the old distance, then the else checks the new point. At exactly 80
            // units only the else runs, so the bot patrols at speed 8.
            if(distanceToPlayer>80)
            {
                GetComponent<UnityEngine.AI.NavMeshAgent>().speed = 7.5f;GetComponent<UnityEngine.AI.NavMeshAgent>().destination = points[currentPoint].transform.position;
                // если агент подбежал к точке достаточно близко
                if (distanceToPoint  < 20)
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
                hole.transform.LookAt(player.transform.position);BotLookPivot.transform.LookAt(player.transform.position);
                // таймер выстрела
                shotTimer += Time.deltaTime;
                // если таймер больше определённой константы
                if (shotTimer >1)
                {
                    // заставляем врага выстрелить
                    Transform shot = Instantiate(bullet, hole.transform.position, hole.transform.rotation);
                    shot.GetComponent<Rigidbody>().AddForce(hole.transform.forward * 6150);
                    Destroy(shot.gameObject, 3);
                    shotTimer = 0;
                }
            }
            else
            {
                GetComponent<UnityEngine.AI.NavMeshAgent>().destination = points[currentPoint].transform.position;
                // если агент подбежал к точке достаточно близко
                if (Vector3.Distance(transform.position,points[currentPoint].transform.position)  < 20)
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
