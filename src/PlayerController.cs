/*
 * Rigidbody-based first-person controller: each frame mouse input sets head and body yaw, keyboard
 * axes become a velocity that keeps the vertical component, and a 3-unit ray from the head chooses
 * an interaction by the hit object's tag. Pressing E can load the Menu scene, collect derevo or
 * kamen by destroying the object, toggle both bridge objects, or step, set or clear this object's
 * AudioSource volume. A running Timer replaces the TextPlay message once 48 seconds have passed,
 * and OnGUI draws both counters.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Threading;
public class PlayerController : MonoBehaviour
{
    public float speed;
    public GameObject head;
    public float jumpPower = 300f;
    public bool isOn;
    public float mouseSensivity = 500f;
    private float lookLock = 50f;
    float Timer;
    private float headX, headY;
    public int derevo;
    public int kamen;
    public Text infoText;
    public GameObject bridge;
    public GameObject bridge1;

    public Rigidbody rigidbody;
    private float headHorizontal;
    private float headVertical;
    public Text TextPlay;
    // Start is called before the first frame update
    void Start()
    {
        // Any Rigidbody assigned in the Inspector is replaced here by the one on this object,
        // which Update uses from the first frame.
        rigidbody = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        Timer += UnityEngine.Time.deltaTime;
        // Timer is never reset, so after 48 seconds the message is written again every frame.
        if(Timer>48)
        {
            TextPlay.text = "Вниманее Боевое положение, уничтожь всех врагов"; 
        }
        // There is no deltaTime here because these values become a velocity, which physics already
        // applies per second.
        float z = Input.GetAxis("Vertical") * speed;//перемещение игрока вперед - назад
        float x = Input.GetAxis("Horizontal") * speed;//перемещение игрока влево - вправо
        float MouseX = Input.GetAxis("Mouse X") * Time.deltaTime * mouseSensivity;
        float MouseY = Input.GetAxis("Mouse Y") * Time.deltaTime * mouseSensivity;

        headHorizontal += MouseX;
        headVertical += MouseY;
        // headVertical is kept within plus or minus lookLock (50) degrees and negated in the
        // pitch, so moving the mouse up tilts the head up. The body takes only the yaw, so it
        // stays upright.
        headVertical = Mathf.Clamp(headVertical, -lookLock, lookLock);
        head.transform.eulerAngles = new Vector3(-headVertical, headHorizontal, 0);
        transform.eulerAngles = new Vector3(0, headHorizontal, 0);
        //============================Остановка происходящей дури===========================================//
        rigidbody.angularVelocity = Vector3.zero;
        // Multiplying by the yaw-only rotation turns local x and z into world directions without
        // changing y, so gravity and falls keep their vertical speed.
        rigidbody.velocity = transform.rotation * new Vector3(x, rigidbody.velocity.y, z);
        Ray ray = new Ray(head.transform.position, head.transform.forward * 3);
        Debug.DrawRay(head.transform.position, head.transform.forward * 3, Color.white);
        RaycastHit hit;
        Physics.Raycast(ray, out hit, 3);
        if (hit.collider)
        {
            infoText.text = ".";
            if (hit.collider.tag == "Vixod")
            {
                infoText.text = "[E] Выйти";
                if (Input.GetKeyDown(KeyCode.E))
                {
                    SceneManager.LoadScene("Menu");
                }
            }
            // This chain is separate from the "Vixod" check; a tag that no check matches leaves
            // the "." set above.
            if (hit.collider.tag == "coin")
            {
                
                    infoText.text = "[E] <3 собрать дерево";
                    if (Input.GetKeyDown(KeyCode.E))
                    {
                        Destroy(hit.collider.gameObject);
                        derevo = derevo + 1;
                    }
             }
            else
            {
                if (hit.collider.tag == "coin1")
                {
                    infoText.text = "[E] <3 собрать камень";
                    if (Input.GetKeyDown(KeyCode.E))
                    {
                        Destroy(hit.collider.gameObject);
                        kamen++;
                    }
                }
                else
                {
                    if(hit.collider.tag == "coin2")
                    {
                        infoText.text = "[E] <3 собрать камень";
                        if (Input.GetKeyDown(KeyCode.E))
                        {
                            bridge.active = !bridge.active;
                            bridge1.active = !bridge1.active;
                        }
                    }
                }  
            }
            // A collider has one tag, so at most one of these volume branches runs. Each E press
            // moves the volume by 0.1, while Z++ and Z-- set it straight to 1 or 0.
            if (hit.collider.tag == "Z+")
            {
                infoText.text = " [E] Увеличить звук";
                if (Input.GetKeyDown(KeyCode.E))
                {
                    GetComponent<AudioSource>().volume = GetComponent<AudioSource>().volume + 0.1f;
                }
            }
            if (hit.collider.tag == "Z-")
            {
                infoText.text = " [E] Уменьшить звук";
                if (Input.GetKeyDown(KeyCode.E))
                {
                    GetComponent<AudioSource>().volume = GetComponent<AudioSource>().volume - 0.1f;
       
                }
            }
            else if (hit.collider.tag == "Z++")
            {
                infoText.text = " [E] включить звук";
                if (Input.GetKeyDown(KeyCode.E))
                {
                    GetComponent<AudioSource>().volume = 1;

                }
            }
            else if (hit.collider.tag == "Z--")
            {
                infoText.text = " [E] выключить звук";
                if (Input.GetKeyDown(KeyCode.E))
                {
                    GetComponent<AudioSource>().volume = 0;

                }
            }
        }
        else
        {
            infoText.text = ".";
        }
    }
    /// <summary>
    /// OnGUI can run several times per frame, and each pass redraws the two counter boxes at fixed
    /// screen positions.
    /// </summary>
    private void OnGUI()
    {

        GUI.Box(new Rect(10, 20, 200, 50), "дерево:" + derevo.ToString());
        GUI.Box(new Rect(10, 80, 200, 50), "камень:" + kamen.ToString());
    }
}
