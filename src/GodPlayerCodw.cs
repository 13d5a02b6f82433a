/*
 * Runs the player: first-person movement and look, health with a bar, a medkit mode, a timed story
 * intro, interactions through a 20-unit look ray, and the win and loss scene changes. Money is a
 * static that the enemy scripts raise on death and that this class spends on turrets and medkit
 * refills. Wave progress comes from the bots' static counters: BotAimwpos12.BazaKille past 12
 * shows a message and hides WaveMarker, BotAimwpos.BazaKill past 19 loads Win, and BotAim.kill at
 * 36 shows the bridge objects.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GodPlayerCodw : MonoBehaviour
{
    public float Health=100f;
    string ammoMode = "a";
    public float mouseX;
    public float mouseY;
    public Text TextPlay;
    public AudioClip KosmoCorabll;
    public AudioClip Sirena;
    public Text TextMes;
    float Timer;
    AudioClip storyClip;
    /// <summary>
    /// Shared with the enemy scripts, which add 100 or 300 per kill; Start resets it to 0.
    /// </summary>
    public static float Money;
    public GameObject Most;
    public GameObject Most1;
    public GameObject WaveMarker;
    public GameObject headCamera;
    public float speed;
    public Text infoText;
    public float coin = 300;

    // Start is called before the first frame update
    void Start()
    {
        maxHp = 100;
        hpBar.size = currentHp / maxHp;
        Money = 0;
        currentHp = maxHp;
        currentHp -= 50;
        currentHp += 50;
        Cursor.visible = false;BotAimwpos.BazaKill=0;BotAimwpos12.BazaKille=0;WaveMarker.active=true;
    }

    /// <summary>
    /// Medkit charges start at 5 and are shown in TextMes as charges/5.
    /// </summary>
    float patroni_dla_APTECHKI=5;

    // Update is called once per frame
    void Update()
    {
        // Covers health lost from any source; the Pula collision path also loads this scene at
        // once.
        if(currentHp<=0)
        {
            SceneManager.LoadScene(sceneName:"Proigris");
        }
        // Keys 1 to 3 select modes other than the medkit, which turns off both click-to-heal and
        // the R refill below, since both require APTECHKA.
        if(Input.GetKeyDown(KeyCode.Alpha3))
        {
            ammoMode = "APTECHKAa";
        }
        if(Input.GetKeyDown(KeyCode.Alpha2))
        {
            ammoMode = "APTECHKAaw";
        }
        if(Input.GetKeyDown(KeyCode.Alpha1))
        {
            ammoMode = "APTECHKAae";
        }
        if(Input.GetKeyDown(KeyCode.Alpha4))
        {
            Aptechka.gameObject.active = true;
            ammoMode = "APTECHKA";
            TextMes.text = patroni_dla_APTECHKI.ToString() + "/" + 5;
        }
        // Healing needs a charge, health below maxHp and a left click in medkit mode; each use
        // adds a flat 70, so 20 becomes 90.
        if(patroni_dla_APTECHKI > 0)
        if(currentHp < maxHp)
        if(Input.GetKeyDown(KeyCode.Mouse0) && ammoMode == "APTECHKA")
        {
            patroni_dla_APTECHKI --;
            currentHp += 70;
            TextMes.text = patroni_dla_APTECHKI.ToString() + "/" + 5;
        }
        // A refill restores all 5 charges for 2000 Money and needs Money above 1999, at least one
        // charge used, the R key and medkit mode.
        if(patroni_dla_APTECHKI < 5)
        if(Input.GetKeyDown(KeyCode.R))
        if(Money > 1999)
        if(ammoMode == "APTECHKA")
        {
            patroni_dla_APTECHKI = 5;
            TextMes.text = patroni_dla_APTECHKI.ToString() + "/" + 5;
            Money -= 2000;
        }
        // Each clip starts once, when its window is first reached.
        if(Timer <15 && storyClip != KosmoCorabll)
        {
            storyClip = KosmoCorabll;
            GetComponent<AudioSource>().PlayOneShot(KosmoCorabll);
        }
        if(Timer>15 && Timer<50 && storyClip != Sirena)
        {
            storyClip = Sirena;
            GetComponent<AudioSource>().PlayOneShot(Sirena);
        }
        // Dropping below a height of 20 counts as a loss.
        if(transform.position.y<20)
        {
            SceneManager.LoadScene(sceneName:"Proigris");
            Cursor.visible = true;
        }
        // Story lines change with elapsed seconds; in the gaps, such as 27 to 30, and at the exact
        // bounds the previous text stays. Timer starts at 0 and is advanced later in the frame, so
        // the first line appears on the second frame.
        if(Timer>0 && Timer<7)
        {
            TextPlay.text = "Вы были пиратом, путешествовали по морям, но однажды вы нашли очень богатый клад. У вас была мечта, попасть на луну и стать там капитаном, ";
        }
        if(Timer>7 && Timer<13)
        {
            TextPlay.text = "вы потратили все свои сбережения на ракету и полетели на луну, в середине полета вы встретились с инопланетными захватчиками,";
        }
        if(Timer>13 && Timer<18)
        {
            TextPlay.text = "они посчитали что вы их главный враг капитан Граун, они на вас напали, потом поняли что ошиблись";
        }
        if(Timer>18 && Timer<23)
        {
            TextPlay.text = "и за это недаразумение они довезли вас до луны и устроили на работу.";
        }
        if(Timer>23 && Timer<27)
        {
            TextPlay.text = "Рация:ВЫ извините нас, мы не знали что вы обычный человек,Мы вас деньгами не обидем";
        }
        if(Timer>30 && Timer<45)
        {
            TextPlay.text = "Рация:Вниманее Боевое положение, уничтожь всех врагов, а затем их базу  ";
        }
        if(Timer>45 && Timer<11111)
        {
            TextPlay.text = ".  ";
        }
        // Runs after the timed lines, so once more than 12 BotAimwpos12 bots are dead this message
        // replaces them every frame.
        if(BotAimwpos12.BazaKille>12)
        {
            TextPlay.text = "молодец солдат, но враги уже едут,ставь турельки";
            WaveMarker.active=false;
        }
        if(BotAimwpos.BazaKill>19)
        {
            SceneManager.LoadScene(sceneName:"Win");
        }
        Timer += Time.deltaTime;
        hpBar.size = currentHp / maxHp;
        mouseX += Input.GetAxis("Mouse X");
        mouseY += Input.GetAxis("Mouse Y");
        if(mouseY>50){ mouseY=50;}
        if(mouseY<-50){ mouseY=-50;}
        headCamera.transform.rotation = Quaternion.Euler(-mouseY, mouseX,0);transform.rotation = Quaternion.Euler(0, mouseX,0);
        float verticalVelocity = Input.GetAxis("Vertical") * Time.deltaTime * speed;
        float horizontalVelocity = Input.GetAxis("Horizontal") * Time.deltaTime * speed;
        transform.Translate(horizontalVelocity,0,verticalVelocity);
        float fallingVelocity = GetComponent<Rigidbody>().velocity.y;
        GetComponent<Rigidbody>().velocity = new Vector3(0, fallingVelocity, 0);
        // Zeroing spin stops collisions from turning or tipping the body, whose rotation comes
        // only from the mouse.
        GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        // Ray normalizes its direction, so the -4 only points it down and the 4 passed to Raycast
        // sets the length. Any collider within 4 units below allows a jump with a force of 500.
        Ray groundRay = new Ray(transform.position, transform.up * -4);
        Debug.DrawRay(transform.position, transform.up * -4, Color.blue);
        RaycastHit groundHit;
        Physics.Raycast(groundRay, out groundHit,4);
        if(groundHit.collider && Input.GetKeyDown(KeyCode.Space) )
        {
            GetComponent<Rigidbody>().AddForce(transform.up * 500);
        }
        Ray ray = new Ray(headCamera.transform.position,headCamera.transform.forward *3);
        Debug.DrawRay(headCamera.transform.position, transform.forward *-2, Color.green);
        RaycastHit hit;
        // When nothing is struck, hit keeps its default value, so hit.collider is null and the
        // else branch clears the prompt.
        Physics.Raycast(ray,out hit,20);
        if(hit.collider)
        {
            // Reset first, so a prompt shows only while its tag is under the look ray.
            infoText.text = ".";
            if(hit.collider.tag == "door")
            {
                infoText.text = "Press [E] to <color=green>close</color> the door";
                if( Input.GetKeyDown(KeyCode.E))
                {
                    // Each E press flips the IsOpen bool on the Animator of the hit object, so
                    // that object needs an Animator.
                    if(!hit.collider.GetComponent<Animator>().GetBool("IsOpen"))
                    {
                        hit.collider.GetComponent<Animator>().SetBool("IsOpen",true);
                    }
                    else
                    {
                        hit.collider.GetComponent<Animator>().SetBool("IsOpen",false);
                    }
                }
            }
            if(hit.collider)
            {
                if(hit.collider.tag == "Cosmos")
                {
                    infoText.text = "Press [E] to <color=green>close</color> the door";
                    if( Input.GetKeyDown(KeyCode.E))
                    {
                        if(!hit.collider.GetComponent<Animator>().GetBool("IsCosmos"))
                        {
                            hit.collider.GetComponent<Animator>().SetBool("IsCosmos",true);
                        }
                        else
                        {
                            hit.collider.GetComponent<Animator>().SetBool("IsCosmos",false);
                        }
                    }
                }
            }
            if(hit.collider)
            {
                if(hit.collider.tag == "pyshka")
                if(Money>=200)
                {
                    // Shown only with at least 200 Money; E enables the hidden child Pyshcax2 and
                    // charges 200, and does nothing if the child is already active.
                    infoText.text = "[E] поставить пушку";
                    if( Input.GetKeyDown(KeyCode.E))
                    {
                        GameObject pyshka = hit.collider.gameObject.transform.Find("Pyshcax2").gameObject;
                        if(!pyshka.active)
                        {
                            Money -=200;pyshka.active=true;
                        }
                    }
                }
            }
            if(hit.collider)
            {
                if(hit.collider.tag == "Z+")
                {
                    infoText.text = " [E] Увеличить звук";
                    // Each press changes this object's AudioSource volume by 0.1; Z++ and Z-- set
                    // it straight to 1 or 0.
                    if( Input.GetKeyDown(KeyCode.E)) { GetComponent<AudioSource>().volume +=0.1f; }
                }
                if(hit.collider.tag == "Z-")
                {
                    infoText.text = " [E] Уменьшить звук";
                    if( Input.GetKeyDown(KeyCode.E)) { GetComponent<AudioSource>().volume -=0.1f; }
                }
                if(hit.collider.tag == "Z++")
                {
                    infoText.text = " [E] включить звук";
                    if( Input.GetKeyDown(KeyCode.E)) { GetComponent<AudioSource>().volume = 1f; }
                }
                if(hit.collider.tag == "Z--")
                {
                    infoText.text = " [E] выключить звук";
                    if( Input.GetKeyDown(KeyCode.E)) { GetComponent<AudioSource>().volume = 0f; }
                }
            }
            // Sits inside the hit branch, so the bridges appear after 36 BotAim kills only on a
            // frame when the look ray hits something.
            if(BotAim.kill >= 36)
            {
                Most.active=true;
                Most1.active=true;
            }
            if(hit.collider.tag == "box")
            {
                infoText.text = "[E] взять предмет";
                if( Input.GetKeyDown(KeyCode.E))
                {
                    // Parenting the box to the camera and making it kinematic makes it follow the
                    // view; releasing E restores both, but only if the ray is still on the box in
                    // that frame.
                    hit.collider.transform.SetParent(headCamera.transform);
                    hit.collider.GetComponent<Rigidbody>().isKinematic=true;
                }
                if( Input.GetKeyUp(KeyCode.E))
                {
                    hit.collider.transform.SetParent(null);
                    hit.collider.GetComponent<Rigidbody>().isKinematic=false;
                }
            }
        }
        else
        {
            infoText.text = ".";
        }
    }

    public bool onFloor;
    public float currentHp;
    public Scrollbar hpBar;
    public float maxHp = 100f;
    float ts;
    public GameObject Aptechka;

    private void OnCollisionEnter(Collision other)
    {
        if(other.gameObject.tag == "floor")
        {
            onFloor = true;
        }
        // Damage by tag: PulaBota costs 8, PulaBota2 20, Pula 8 and yron 8.
        if(other.gameObject.tag == "PulaBota")
        {
            currentHp -=8;Debug.Log(currentHp );
        }
        if(other.gameObject.tag == "PulaBota2")
        {
            currentHp -=20;Debug.Log(currentHp );
        }
        if(other.gameObject.tag == "Pula")
        {
            currentHp -=8;Debug.Log(currentHp );
            if (currentHp <= 0)
            {
                SceneManager.LoadScene(sceneName:"Proigris");
                Cursor.visible = true;
            }
        }
        if(other.gameObject.tag == "yron")
        {
            currentHp -=8;Debug.Log(currentHp );
        }
    }

    private void OnCollisionExit(Collision other)
    {
        if(other.gameObject.tag == "floor")
        {
            onFloor = false;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
    }
}
