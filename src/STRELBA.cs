/*
 * Handles the player's weapons and money. A timer adds to the shared GodPlayerCodw.Money, and keys
 * 1 to 4 pick pistol, Rifle, AWTOMAT or APTECHKA mode, showing only the matching weapon model. The
 * left mouse button fires bullet copies from hole while ammo lasts. R buys a full refill for the
 * current mode at a fixed price when Money covers it. ammoMode ties these steps together, and
 * TextMes shows the active weapon's count or a reload hint.
 */
using UnityEngine;
using UnityEngine.UI;
public class STRELBA : MonoBehaviour
{
    public Text MonetkyText;
    public GameObject pistol;
    public GameObject rifle;
    public GameObject AWTOMAT;
    public GameObject Aptechka;

    public Text TextMes;
    public Transform bullet;
    public GameObject hole;
    public float maxHp = 100f;
    public float currentHp;
    public static Scrollbar hpBar;
    public AudioClip pistolSound;
    public AudioClip dropSound;
 
    private string ammoMode = "pistol";
    private float strikeTimer = 0f;
    private float moneyTimer = 0f;
    /// <summary>
    /// The pistol starts full, while the Rifle and AWTOMAT start empty and must first be bought
    /// with R.
    /// </summary>
    private float patroni_dla_pistoleta = 20f;
    /// <summary>
    /// Being static, this count is shared by every STRELBA instance instead of being held per
    /// object.
    /// </summary>
    public static float patroni_dla_APTECHKI = 5f;
    private float patroni_dla_avtomata = 0f;
    private float patroni_dla_Drobosha = 0f;

    // Start is called before the first frame update
    void Start()
    {
        currentHp = maxHp;
        Aptechka.gameObject.active = false;
        pistol.gameObject.active = true;
        AWTOMAT.gameObject.active = false;
        rifle.gameObject.active = false;
        TextMes.text = patroni_dla_pistoleta.ToString() + "/20";
    }
    

    // Update is called once per frame
    void Update()
    {
        // Money grows by 5 each second.
        moneyTimer = moneyTimer + Time.deltaTime;
        // Resetting to zero rather than subtracting one second drops the time past the second, so
        // each payment lands slightly more than a second after the last.
        if(moneyTimer >= 1f)
        {
            moneyTimer = 0;

            GodPlayerCodw.Money = GodPlayerCodw.Money + 5f;
        }

        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            pistol.gameObject.active = true;

            Aptechka.gameObject.active = false;
            ammoMode = "pistol";
            AWTOMAT.gameObject.active = false;
            rifle.gameObject.active = false;
            TextMes.text = patroni_dla_pistoleta.ToString() + "/20";
        }
        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            pistol.gameObject.active = false;
            AWTOMAT.gameObject.active = false;
            Aptechka.gameObject.active = false;
            ammoMode = "Rifle";
            rifle.gameObject.active = true;
            TextMes.text = patroni_dla_Drobosha.ToString() + "/60";
        }
        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            pistol.gameObject.active = false;
            Aptechka.gameObject.active = false;
            rifle.gameObject.active = false;
            ammoMode = "AWTOMAT";
            AWTOMAT.gameObject.active = true;
            TextMes.text = patroni_dla_avtomata.ToString() + "/30";
        }
        if(Input.GetKeyDown(KeyCode.Alpha4))
        {
            pistol.gameObject.active = false;
            ammoMode = "APTECHKA";
            AWTOMAT.gameObject.active = false;
            rifle.gameObject.active = false;
            

        }
        
        // Pistol and Rifle use GetKeyDown, so each click fires once. The ammo check comes first,
        // so clicking with an empty weapon does nothing.
        if (patroni_dla_pistoleta > 0 && Input.GetKeyDown(KeyCode.Mouse0)&& ammoMode =="pistol")
        {
            patroni_dla_pistoleta--;
            GetComponent<AudioSource>().PlayOneShot(pistolSound);
            // Each shot is a copy of bullet at hole's position and rotation, pushed by a force of
            // 3000 along hole's forward and destroyed after 3 seconds.
            Transform shot = Instantiate(bullet, hole.transform.position, hole.transform.rotation);
            shot.GetComponent<Rigidbody>().AddForce(hole.transform.forward * 3000f);
            Destroy(shot.gameObject, 3);
            TextMes.text = patroni_dla_pistoleta.ToString() + "/20";
        }
        if (patroni_dla_Drobosha >0 && Input.GetKeyDown(KeyCode.Mouse0)&& ammoMode =="Rifle")
        {
            // One Rifle click spends six rounds and spawns six bullets, all along hole's forward,
            // so a full 60 gives ten clicks: 60, 54, and so on down to 0.
            for (int pellet = 0; pellet < 6; pellet++)
            {
                patroni_dla_Drobosha--;
                GetComponent<AudioSource>().PlayOneShot(dropSound);
                Transform shot = Instantiate(bullet, hole.transform.position, hole.transform.rotation);
                shot.GetComponent<Rigidbody>().AddForce(hole.transform.forward * 3000f);
                Destroy(shot.gameObject, 3);
                TextMes.text = patroni_dla_Drobosha.ToString() + "/60";
            }
        }
        // The AWTOMAT fires while the button is held. strikeTimer gathers frame time, and a shot
        // goes off once it passes 0.08 s, at most one per frame; at 60 fps five frames add about
        // 0.083 s, giving about 12 shots a second. The timer keeps its value between presses.
        if (patroni_dla_avtomata > 0 && Input.GetKey(KeyCode.Mouse0) && ammoMode =="AWTOMAT")
        {
            strikeTimer = strikeTimer + Time.deltaTime;
            if (strikeTimer > 0.08f)
            {
                patroni_dla_avtomata--;
                GetComponent<AudioSource>().PlayOneShot(dropSound);
                Transform shot = Instantiate(bullet, hole.transform.position, hole.transform.rotation);
                shot.GetComponent<Rigidbody>().AddForce(hole.transform.forward * 3000f);
                Destroy(shot.gameObject, 3);
                strikeTimer = 0;
                TextMes.text = patroni_dla_avtomata.ToString() + "/30";
            }
        }

        // Refills cost 50, 200, 300 and 2000 for pistol, Rifle, AWTOMAT and APTECHKA. Each one
        // fills to full and is refused when Money is short, and APTECHKA also refills only when
        // fewer than 5 remain.
        if (ammoMode == "pistol" && Input.GetKeyDown(KeyCode.R) && GodPlayerCodw.Money >= 50)
        {
            patroni_dla_pistoleta = 20f;
            GodPlayerCodw.Money = GodPlayerCodw.Money - 50;
            TextMes.text = patroni_dla_pistoleta.ToString() + "/20";
        }
        if (ammoMode == "Rifle" && Input.GetKeyDown(KeyCode.R) && GodPlayerCodw.Money >= 200)
        {
            patroni_dla_Drobosha = 60;
            GodPlayerCodw.Money = GodPlayerCodw.Money - 200;
            TextMes.text = patroni_dla_Drobosha.ToString() + "/60";
        }
        if (ammoMode == "AWTOMAT" && Input.GetKeyDown(KeyCode.R) && GodPlayerCodw.Money >= 300)
        {
            patroni_dla_avtomata = 30;
            GodPlayerCodw.Money = GodPlayerCodw.Money - 300;
            TextMes.text = patroni_dla_avtomata.ToString() + "/30";
        }
        if (ammoMode == "APTECHKA" && Input.GetKeyDown(KeyCode.R) && GodPlayerCodw.Money >= 2000 && patroni_dla_APTECHKI < 5)
        {
            patroni_dla_APTECHKI = 5;
            GodPlayerCodw.Money = GodPlayerCodw.Money - 2000;
            TextMes.text = patroni_dla_APTECHKI.ToString() + "/5";
        }


        // These hints run after the switch blocks in the same frame, so switching to an empty
        // weapon overwrites its 0 count with the reload price.
        if (patroni_dla_avtomata == 0 && Input.GetKeyDown(KeyCode.Alpha3))
        {
            TextMes.text = "<color=green> Нажмите</color><color=red> [R] для</color> <color=purple>перезарядки(300монет)</color>";
        }
        if (patroni_dla_Drobosha == 0 && Input.GetKeyDown(KeyCode.Alpha2))
        {
            TextMes.text = "<color=green> Нажмите</color><color=red> [R] для</color> <color=purple>перезарядки(200монет)</color>";
        }
        if(patroni_dla_pistoleta == 0 && Input.GetKeyDown(KeyCode.Alpha1))
        {
            TextMes.text = "<color=green> Нажмите</color><color=red> [R] для</color> <color=purple>перезарядки(50монет)</color>";
        }
    }
}
