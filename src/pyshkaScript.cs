/*
 * Automatic turret: each frame it aims hole and tower at a nearby enemy from GameControl's list
 * and fires a bullet after every 0.3 seconds spent targeting. Collisions with objects tagged Pula
 * cost 5 Hp, and at zero or below the turret deactivates itself.
 */
using UnityEngine;
using UnityEngine.UI;
public class pyshkaScript : MonoBehaviour
{
    public float Hp = 10f;
    
    public AudioClip ShotSound;
    public GameObject[] points = new GameObject[8];
    public GameObject hole;
    public Transform bullet;
    public GameObject target;
    public GameObject tower;
    private GameObject gameControl;
    public int currentPoint;
    public float shotTimer;
    private float strikeTimer = 1f;
    // Start is called before the first frame update
    void Start()
    {
        // The lookup by name happens once, so Update needs an object named GameControl that
        // carries a GameControl component.
        gameControl = GameObject.Find("GameControl");
    }
    
    void OnCollisionEnter(Collision other)
    {
        if(other.gameObject.tag == "Pula")
        {
            // With the starting Hp of 10, two Pula hits bring it to 0.
            Hp -= 5f;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
        if (Hp <=0)
        {
            gameObject.active = false;
        }
        // The last enemy in list order within 80 units becomes the target; none when no enemy is in
        // range.
        target = null;
        foreach(GameObject enemy in gameControl.GetComponent<GameControl>().enemies)
        {
            if(Vector3.Distance(transform.position, enemy.transform.position) < 80f)
            {
                target = enemy;
            }
        }

        if (target != null)
        {
          
            hole.transform.LookAt(target.transform.position);
            tower.transform.LookAt(target.transform.position);
            // shotTimer grows only while a target exists and is not cleared when the target is
            // lost, so a new target can be fired on at once.
            shotTimer += Time.deltaTime;
            if (shotTimer > 0.3f)
            {
                GetComponent<AudioSource>().PlayOneShot(ShotSound);
                Transform shot = Instantiate(bullet, hole.transform.position, hole.transform.rotation);
                shot.GetComponent<Rigidbody>().AddForce(hole.transform.forward * 3000f);
                Destroy(shot.gameObject, 3);
                shotTimer = 0;
            }
        }
        
        }
    }
