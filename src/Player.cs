/*
 * Drives a first-person player each frame: keyboard axes move it, mouse motion turns the body and
 * pitches a separate head object, and a short ray from the head picks what the player is looking
 * at. Tagged objects under the ray set a prompt in infoText and react to E. They are either
 * destroyed to raise the derevo or kamen counter, or they toggle the two bridge objects. OnGUI
 * draws both counters on every GUI pass, so the boxes always show the current totals.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class Player : MonoBehaviour
{
    public float speed;
    public GameObject head;
    private float headX, headY;
    public int derevo = 2;
    public int kamen = 2;
    public Text infoText;
    public GameObject bridge;
    public GameObject bridge1;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The axes are scaled by deltaTime so speed is in units per second, and Translate moves in
        // local space, so forward follows the body's heading.
        float z = Input.GetAxis("Vertical") * speed * Time.deltaTime;//перемещение игрока вперед - назад
        float x = Input.GetAxis("Horizontal") * speed * Time.deltaTime;//перемещение игрока влево - вправо
        transform.Translate(x, 0, z);
        float mouseX = Input.GetAxis("Mouse X") * 2;
        transform.Rotate(0, mouseX, 0);
        float mouseY = Input.GetAxis("Mouse Y") * 2;
        headX += mouseX;
        headY += mouseY;
        // headX collects the same mouse deltas that turn the body, so the head's world yaw matches
        // the body. Only pitch is clamped, to 50 degrees up or down, and it is negated because a
        // negative X angle tilts the view upward.
        headY = Mathf.Clamp(headY, -50, 50);
        head.transform.rotation = Quaternion.Euler(-headY, headX, 0);
        Ray ray = new Ray(head.transform.position, head.transform.forward * 3);
        Debug.DrawRay(head.transform.position, head.transform.forward * 3, Color.white);
        RaycastHit hit;
        // Reach is 3 units; with no hit, or a hit with no matching tag, the prompt resets to ".".
        Physics.Raycast(ray, out hit, 3);
        if (hit.collider)
        {
            infoText.text = ".";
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
        }
        else
        {
            infoText.text = ".";
        }
    }
    private void OnGUI()
    {

        GUI.Box(new Rect(10, 20, 200, 50), "дерево:" + derevo.ToString());
        GUI.Box(new Rect(10, 80, 200, 50), "камень:" + kamen.ToString());
    }
    
}
