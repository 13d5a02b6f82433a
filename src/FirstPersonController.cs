/*
 * Moves a rigidbody player with the keyboard axes and mouse look, and allows a jump only while a
 * collision with a floor-tagged object is active.
 */
using UnityEngine;

public class FirstPersonController : MonoBehaviour
{
    public float mouseX, mouseY;
    public GameObject headCamera;
    public float speed;

    void Start()
    {
    }

    void Update()
    {
        mouseX += Input.GetAxis("Mouse X");
        mouseY += Input.GetAxis("Mouse Y");
        // Pitch is clamped to ±50 degrees; the camera gets both pitch and yaw while the body turns
        // only in yaw, so movement follows the view direction.
        if(mouseY>50){ mouseY=50;}
        if(mouseY<-50){ mouseY=-50;}
        headCamera.transform.rotation = Quaternion.Euler(-mouseY, mouseX,0);transform.rotation = Quaternion.Euler(0, mouseX,0);
        float verticalVelocity = Input.GetAxis("Vertical") * Time.deltaTime * speed;
        float horizontalVelocity = Input.GetAxis("Horizontal") * Time.deltaTime * speed;
        transform.Translate(horizontalVelocity,0,verticalVelocity);
        float fallingVelocity = GetComponent<Rigidbody>().velocity.y;
        // Horizontal velocity is zeroed every frame and only the fall is kept, so physics pushes
        // cannot slide the player; horizontal movement comes only from Translate.
        GetComponent<Rigidbody>().velocity = new Vector3(0, fallingVelocity, 0);
        if (Input.GetKeyDown(UnityEngine.KeyCode.Space) && onFloor == true)
        {
            GetComponent<Rigidbody>().AddForce(Vector3.up * 300);
        }
    }

    public bool onFloor;

    private void OnCollisionEnter(Collision other)
    {
        if(other.gameObject.tag == "floor")
        {
            onFloor = true;
        }
    }

    private void OnCollisionExit(Collision other)
    {
        if(other.gameObject.tag == "floor")
        {
            onFloor = false;
        }
    }
}
