/*
 * Drives a stronger enemy that stays idle until more than 12 BotAimwpos12 bots have died. After
 * that it runs at 17.5, chases and fires every 0.4 seconds within 80 units, and patrols its
 * waypoints beyond that. It registers with GameControl on Start and unregisters on death, adding
 * one to the shared BazaKill count and 300 to the player's Money. The player script loads the Win
 * scene once BazaKill passes 19.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class BotAimwpos : MonoBehaviour
{
    public static float HealthCopy;
    public float Hp;
    public GameObject player;
    public static float kill;
    public Text MonetkyText;
    int Zizn=2;
    /// <summary>
    /// Counts deaths of this bot type across all instances; the player's Start resets it to 0
    /// because static fields keep their values across scene loads.
    /// </summary>
    public static float BazaKill;
    public GameObject hole;
    public Transform bullet;
    public Transform BotRoot;
    public GameObject BotLookPivot;
    private GameObject gameControl;
    public GameObject[] points = new GameObject[9];
    // целое число, в котором будет храниться индекс текущей цели
    public int currentPoint;
    private float strikeTimer = 1.0f;
    public float shotTimer;

    private void Start()
    {
        // Hp is fixed at 100 here, overriding the inspector, so the bot dies after 20 Pula or
        // pula2 hits, or 50 PulaBota hits.
        Hp=100;HealthCopy=100;
        gameControl = GameObject.Find("GameControl");
        gameControl.GetComponent<GameControl>().enemies.Add(this.gameObject);
    }

    private void OnCollisionEnter(Collision other)
    {
        if(other.gameObject.tag == "Pula" ){ Hp -=5; Destroy(other.gameObject);}
        if(other.gameObject.tag == "pula2" ){ Hp -=5; Destroy(other.gameObject);}
        if(other.gameObject.tag == "PulaBota" ){ Hp -=2;}
    }

    private void Update()
    {
        hole.transform.LookAt(player.transform.position);
        BotLookPivot.transform.LookAt(player.transform.position);
        float distanceToPoint  = Vector3.Distance(transform.position,points[currentPoint].transform.position);
        float distanceToPlayer = Vector3.Distance(transform.position, player.transform.position);
        if(Hp<=0)
        {
            gameControl.GetComponent<GameControl>().enemies.Remove(this.gameObject);BazaKill+=1;
            GodPlayerCodw .Money+=300;
            Debug.Log(GodPlayerCodw.Money);
            Destroy(this.gameObject);
        }
        else
        {
            GetComponent<UnityEngine.AI.NavMeshAgent>().speed = 8f;
        }
        // Until this gate opens, the class only sets speed 8 and gives the agent no destination.
        if(BotAimwpos12.BazaKille>12)
        {
            if(Hp>0)
            {
                // At exactly 80 units neither branch runs, so the agent keeps its last destination
                // at speed 8.
                if(distanceToPlayer<80)
                {
                    GetComponent<UnityEngine.AI.NavMeshAgent>().speed = 17.5f;
                    GetComponent<UnityEngine.AI.NavMeshAgent>().destination = player.transform.position;
                    hole.transform.LookAt(player.transform.position);BotLookPivot.transform.LookAt(player.transform.position);
                    // таймер выстрела
                    shotTimer += Time.deltaTime;
                    // если таймер больше определённой константы
                    if (shotTimer > 0.4)
                    {
                        // заставляем врага выстрелить
                        Transform shot = Instantiate(bullet, hole.transform.position, hole.transform.rotation);
                        // Pushes the bullet along the muzzle's forward direction; the 0.4-second
                        // interval above is faster than the one-second interval of the other bots.
                        shot.GetComponent<Rigidbody>().AddForce(hole.transform.forward * 6150);
                        Destroy(shot.gameObject, 3);
                        shotTimer = 0;
                    }
                }
                if(distanceToPlayer> 80)
                {
                    GetComponent<UnityEngine.AI.NavMeshAgent>().speed = 17.5f;
                    GetComponent<UnityEngine.AI.NavMeshAgent>().destination = points[currentPoint].transform.position;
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
            }
        }
    }
}
