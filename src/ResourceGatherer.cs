/*
 * Moves a first-person gatherer and collects items through a 3-unit look ray from the head. E
 * destroys a coin or coin1 object and adds one to derevo or kamen, while coin2 flips two bridge
 * objects. OnGUI draws both counters on each GUI pass.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResourceGatherer : MonoBehaviour
{
    public float speed;
    public GameObject head;
    float headX;
    float headY;
    public int derevo;
    public int kamen;
    public Text infoText;
    public GameObject bridge;
    public GameObject bridge1;

    void Start()
    {
    }

    void Update()
    {
        // перемещение
        float z = Input.GetAxis("Vertical") * speed * Time.deltaTime;
        float x = Input.GetAxis("Horizontal") * speed * Time.deltaTime;
        transform.Translate(x, 0, z);
        // поворот
        float mouseX = Input.GetAxis("Mouse X") * 2;
        // Body yaw and headX take the same doubled mouse delta, so the head's world rotation stays
        // lined up with the body while its pitch is clamped to ±50.
        transform.Rotate(0, mouseX, 0);
        // наклон головы
        float mouseY = Input.GetAxis("Mouse Y") * 2;
        headX += mouseX ;
        headY += mouseY;
        headY = Mathf.Clamp(headY, -50, 50);
        head.transform.rotation = Quaternion.Euler(-headY, headX, 0);
        // подбор предметов
        Ray pickItemRay = new Ray(head.transform.position, head.transform.forward*3);
        Debug.DrawRay(head.transform.position, head.transform.forward*3, Color.white);
        RaycastHit pickItemRayHit;
        // With no hit within 3 units, the result keeps its default value, its collider is null and
        // the prompt resets.
        Physics.Raycast(pickItemRay, out pickItemRayHit, 3);
        if(pickItemRayHit.collider)
        {
            infoText.text = ".";
            if(pickItemRayHit.collider.tag == "coin")
            {
                infoText.text = "[E] <3 собрать дерево";
                // условия подбор предмета
                if(Input.GetKeyDown(KeyCode.E))
                {
                    Destroy( pickItemRayHit.collider.gameObject);
                    derevo ++;
                }
            }
            else if(pickItemRayHit.collider.tag == "coin1")
            {
                infoText.text = "[E] <3 собрать камень";
                // условия подбор предмета
                if(Input.GetKeyDown(KeyCode.E))
                {
                    Destroy( pickItemRayHit.collider.gameObject);
                    kamen ++;
                }
            }
            else if(pickItemRayHit.collider.tag == "coin2")
            {
                infoText.text = "[E] <3 собрать камень";
                if(Input.GetKeyDown(KeyCode.E))
                {
                    // Each bridge flips on its own, so two bridges that start in opposite states
                    // trade places on every press, one appearing as the other hides.
                    bridge.active=!bridge.active;bridge1.active=!bridge1.active;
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
        GUI.Box(new Rect(10,20,200,50),"дерево:" + derevo.ToString());
        GUI.Box(new Rect(10,80,200,50),"камень:" + kamen.ToString());
    }
}
