/*
 * Drives a 2D side-scrolling player character: keyboard keys or on-screen buttons (through
 * CheckMove and Jump) set a horizontal speed that Update writes into the Rigidbody2D each frame.
 * FixedUpdate holds a jump upward for a limited time, and LateUpdate makes the camera follow only
 * as the player moves further right than before. Collision and trigger callbacks react to object
 * tags: blocks hit from below spawn items, pickups change scale or swap the active sprite child,
 * enemies kill or shrink the player, and tagged zones arm the pipe-travel coroutines that
 * TouchXuongHam starts. Shared bool flags gate each other: islaco gates movement input, isstopjubm
 * gates jumping, and ishamnen gates the falling-gravity adjustment; the coroutines clear and
 * restore them in pairs. Size, sprite form and lives persist in PlayerPrefs; Start reads them, and
 * touching a "laco" object writes them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ControlPlayer : MonoBehaviour {

    public Text Somang;
    /// <summary>
    /// Point fields such as diemgiua, diemdau and Diemtest are only assigned in the Inspector; the
    /// methods below read Diemdira, Diemxuongwin, Diemdenham, Diemwin and Cameradirakhoiham.
    /// </summary>
    public Transform diemgiua;
    public Transform diemdau;
    public GameObject Cayca;
    public GameObject Nuica;
    public bool ischeckbox;
    /// <summary>
    /// Default life count, written to the "mang" key only when that key does not exist yet.
    /// </summary>
    public int Mang = 3;
    /// <summary>
    /// Never changed in this class, so the on-screen direction switch in Update always runs.
    /// </summary>
    bool dungdenhay = true;

    public Transform Diemdira;
    public Transform Diemxuongwin;
    public Transform Diemdenham;

    /// <summary>
    /// Current on-screen direction, set by CheckMove and read every Update.
    /// </summary>
    Moving Control = Moving.isstop;
    public GameObject Sao;
    public GameObject HoaDan;
    public bool isstopjubm = true;
    public GameObject particalgach;
    public GameObject particalxanh;
    /// <summary>
    /// Cleared when a "sao" object is touched and set back to true when the Nhapnhay flashing ends.
    /// </summary>
    public bool battu = true;
    /// <summary>
    /// Units per second the player is moved right by Translate while dichuyen is true, independent
    /// of physics input.
    /// </summary>
    public float speedwin = 2;
    public bool isplay = true;
    /// <summary>
    /// Set in Start, so the most recently started instance is the one other classes reach through
    /// this field.
    /// </summary>
    public static ControlPlayer intance;
    /// <summary>
    /// Index of the child whose Animator and SpriteRenderer are used: 0 is Player1 and 1 is
    /// PlayerHoa. Every animation and color call goes through GetChild with this index, so it must
    /// stay in step with which of the two objects is active.
    /// </summary>
    public int hoavaplayer1;
    public GameObject Player1;
    public GameObject PlayerHoa;
    public Transform endwin;
    public bool iswin;
    public GameObject coin;
    public GameObject Namdo;
    public GameObject Hoa;
    public GameObject camera;
    public bool ismove;
    /// <summary>
    /// Set only in OnCollisionEnter2D and cleared when a grounded jump starts; Jump does nothing
    /// upward unless it is true.
    /// </summary>
    public bool grounded = true;
    /// <summary>
    /// Master gate for movement input in Update; the pipe coroutines and the "laco" trigger clear
    /// it to take control away.
    /// </summary>
    public bool islaco = true;

    /// <summary>
    /// Cleared by the "laco" trigger, after which Jump ignores every call.
    /// </summary>
    bool isdungdewin = true;
    /// <summary>
    /// Camera following only runs while the camera's x is strictly between StartCamera and
    /// EndCamera.
    /// </summary>
    public float StartCamera = 10.6f;
    public float EndCamera = 107.9f;
    public float speed;
    public float jump;

    float moveVelocity;

    bool iscamera;

    /// <summary>
    /// True marks the base scale and false the enlarged scale: ChangerMybody grows the body only
    /// when this is true and sets it false, and ChangerMybodySmall shrinks it only when false and
    /// sets it true.
    /// </summary>
    public bool isbig;
    /// <summary>
    /// Hit count per multi-coin block, keyed by the block object; entries are added on hits and
    /// never removed.
    /// </summary>
    private Dictionary<GameObject, int> count = new Dictionary<GameObject, int>();
    public bool dichuyen;

    /// <summary>
    /// Cooldown flag for Smaill: DelaySmall clears it for one second so repeated hits in that
    /// window do not shrink twice.
    /// </summary>
    bool ischecksmail;
    /// <summary>
    /// While true, Update lowers gravity during a slow fall; the pipe coroutines clear it so their
    /// scripted motion is not disturbed.
    /// </summary>
    bool ishamnen = true;
    /// <summary>
    /// True while FixedUpdate keeps applying upward jump velocity.
    /// </summary>
    bool _isjump;

    /// <summary>
    /// Seconds the current jump has been held; FixedUpdate ends the hold at 0.3.
    /// </summary>
    float timedelayjump;

    /// <summary>
    /// Makes the "laco" score bonus apply only on the first touch.
    /// </summary>
    bool chimotlan = true;
    /// <summary>
    /// Furthest x the player root has reached; the camera only moves when this is exceeded, so it
    /// never scrolls back left.
    /// </summary>
    float xdetal;
    public float smonth;

    public bool isham;
    public bool isthoat;
    public bool iswinxuongham;

    /// <summary>
    /// Latched true by the first "enter" stay and never cleared here, so after that OnTriggerExit2D
    /// always considers the "enter" tag.
    /// </summary>
    bool ischeckvao;
    bool ischeckra;
    public Transform Cameradirakhoiham;
    public Transform Diemwin;
    public GameObject Ongra;
    /// <summary>
    /// Makes the "destroy" trigger take a life only once, even if several such triggers are touched
    /// before the object is destroyed.
    /// </summary>
    bool motlantru = true;
    public GameObject Ongthoat;
    public GameObject Panel1;
    public GameObject Panel2;

    public bool stopgroud = true;
    public bool isdungban = true;
    /// <summary>
    /// Cleared during the brief pass-through window in DelayTohoanho.
    /// </summary>
    private bool isnotdie = true;

    public GameObject ThaytheOcSen;
    public Transform xset;
    public Transform Diemtest;
    public Transform Diemchan;

    /// <summary>
    /// Restores saved state before play starts: the size key is reapplied by starting
    /// ChangerMybody, and the sprite-form key picks child 0 or 1.
    /// </summary>
    void Start() {
        isdungban = true;

        
        isbig = true;

        // PlayerPrefs values are stored as floats and compared against 0 and 1, so each key is
        // created with 0 first to give a defined starting state.
        if (PlayerPrefs.HasKey("kiemtralonnho") == false) {
            PlayerPrefs.SetFloat("kiemtralonnho", 0);
            PlayerPrefs.Save();
        }
        if (PlayerPrefs.GetFloat("kiemtralonnho") == 1) {
            // With isbig set to true just above, this replays the growth animation so a saved
            // enlarged size is restored at scene start.
            StartCoroutine("ChangerMybody");
        }
        if (PlayerPrefs.HasKey("kiemtrabandan") == false) {
            PlayerPrefs.SetFloat("kiemtrabandan", 0);
            PlayerPrefs.Save();
        }
        // A stored value other than 0 or 1 matches neither branch and leaves hoavaplayer1 at its
        // Inspector value.
        if (PlayerPrefs.GetFloat("kiemtrabandan") == 0) {
            hoavaplayer1 = 0;
            Player1.SetActive(true);
            PlayerHoa.SetActive(false);
        } else if (PlayerPrefs.GetFloat("kiemtrabandan") == 1) {
            hoavaplayer1 = 1;
            Player1.SetActive(false);
            PlayerHoa.SetActive(true);
        }
        if (PlayerPrefs.HasKey("mang") == false) {
            PlayerPrefs.SetFloat("mang", Mang);
            PlayerPrefs.Save();
        }
        // The label shows the persisted life count, not the Mang field, once the key exists.
        Somang.text = PlayerPrefs.GetFloat("mang").ToString();
        
        // Resets the time scale in case a previous pause or game-over screen left it at zero.
        Time.timeScale = 1;
        intance = this;
        battu = true;
        // Starting x for the camera's forward-only tracking.
        xdetal = transform.position.x;
        ismove = true;
        ischecksmail = true;
        // Child 2's box collider stays off except for the 0.1-second window opened by
        // Delayboxplayer when a block is hit from below.
        transform.GetChild(2).gameObject.GetComponent<BoxCollider2D>().enabled = false;
    }
    /// <summary>
    /// Keeps a jump rising while the hold lasts. In FixedUpdate, Time.deltaTime returns the fixed
    /// step, so with a 0.02 s step the velocity is forced to jump for 15 steps before _isjump
    /// clears.
    /// </summary>
    void FixedUpdate() {
        if (isstopjubm == true) {
            if (_isjump == true) {
                timedelayjump += Time.deltaTime;

                // The velocity is written before the time check, so the step that reaches 0.3
                // still applies one final push.
                GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, jump);
                if (timedelayjump >= 0.3f) {
                    _isjump = false;
                    timedelayjump = 0;
                }
            } else {
                timedelayjump = 0;
            }
        }
    }
    /// <summary>
    /// Called with true when the jump button goes down and false when it is released. Only a
    /// grounded press starts a jump; a release sets timedelayjump to 0.3 so the next physics step
    /// ends any hold still running.
    /// </summary>
    public void Jump(bool isjumpp) {
        if (isdungdewin == true) {
            if (isstopjubm == true) {
                // Resets gravity from the slow-fall value 1 that Update may have set.
                GetComponent<Rigidbody2D>().gravityScale = 3;
                if (isplay == true) {
                    if (grounded == true) {
                        transform.GetChild(hoavaplayer1).gameObject.GetComponent<Animator>().SetInteger("Player", 3);
                        Quanlyamthanh.instance.Jumb.Play();
                        if (isjumpp == true) {
                            grounded = false;
                            GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, jump);
                        }
                        // On a grounded release the hold counter is zeroed, and _isjump becomes
                        // false on the next line, so nothing is held.
                        if (isjumpp == false) {
                            timedelayjump = 0;
                        }
                        _isjump = isjumpp;
                    }

                    if (isjumpp == false) {
                        // Runs grounded or not: in the air _isjump is left as it was, so an active
                        // hold gets one more push in FixedUpdate and then stops.
                        timedelayjump = 0.3f;
                    }

                }
            }
        }


    }
    /// <summary>
    /// Maps on-screen button indices to a direction: 1 left, 2 right, 3 stop. Any other index
    /// leaves the current direction unchanged.
    /// </summary>
    public void CheckMove(int index) {
        switch (index) {
            case 1:
                Control = Moving.islerp;
                break;
            case 2:
                Control = Moving.isright;
                break;
            case 3:
                Control = Moving.isstop;
                // Only the stop case resets the run animation; Update sets it again for the other
                // directions.
                transform.GetChild(hoavaplayer1).gameObject.GetComponent<Animator>().SetBool("isrun", false);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Moves the camera to the active sprite child's x only when the root has passed its furthest x
    /// so far. It also sets Groud.ismovegroud true on such frames and false otherwise.
    /// </summary>
    void Camera() {
        if (ismove == true) {
            if (transform.position.x > xdetal) {
                xdetal = transform.position.x;
                camera.transform.position = new Vector3(transform.GetChild(hoavaplayer1).position.x, camera.transform.position.y, camera.transform.position.z);
                Groud.ismovegroud = true;
            }
            else {
                Groud.ismovegroud = false;
            }
        }


    }
   
    /// <summary>
    /// Runs after Update has moved the player, so the camera uses this frame's position.
    /// </summary>
    void LateUpdate() {
        // iscamera latches true the first time the sprite passes the camera's x and is never
        // cleared, so following cannot start before then.
        if (transform.GetChild(hoavaplayer1).position.x > camera.transform.position.x) {
            iscamera = true;
        }
        if (iscamera == true) {
        // With the defaults, following runs only while the camera's x is above 10.6 and below
        // 107.9. Once Camera() pushes it to 107.9 or beyond, these checks stop further following.
        if (camera.transform.position.x < EndCamera) {
            if (camera.transform.position.x > StartCamera) {
                    Camera();
                }

            }
           

        }

    }

    /// <summary>
    /// Scripted descent for the "enter" zone. With colliders and gravity off, the player sinks 15 ×
    /// 0.05 = 0.75 units over about 1.5 seconds, then is placed at Diemdenham with the camera set
    /// to a fixed point, and control is restored.
    /// </summary>
    IEnumerator Xuonghamcham() {
        // Clearing ishamnen keeps Update from resetting gravity to 3 during the scripted sink.
        ishamnen = false;
        isstopjubm = false;
        _isjump = false;
        islaco = false;
        gameObject.GetComponent<BoxCollider2D>().enabled = false;
        gameObject.GetComponent<CircleCollider2D>().enabled = false;
        GetComponent<Rigidbody2D>().gravityScale = 0;
        for (int i = 0; i < 15; i++) {
            yield return new WaitForSeconds(0.1f);
            transform.Translate(0, -0.05f, 0);
        }
        transform.position = Diemdenham.position;
        GetComponent<Rigidbody2D>().gravityScale = 3;
        // The camera is placed at fixed coordinates rather than a Transform, and its first child
        // is hidden for this area.
        camera.transform.position = new Vector3(26.1f, -6.2f, camera.transform.position.z);
        camera.transform.GetChild(0).gameObject.SetActive(false);
        isham = false;
        gameObject.GetComponent<BoxCollider2D>().enabled = true;
        gameObject.GetComponent<CircleCollider2D>().enabled = true;
        islaco = true;
        ishamnen = true;
    }
    /// <summary>
    /// Starts every pipe routine whose zone flag is set, so overlapping zones can start more than
    /// one. Each routine is started by name, which StopCoroutine could match.
    /// </summary>
    public void TouchXuongHam() {
        if (isham == true) {
            StartCoroutine("Xuonghamcham");
        }
        if (isthoat == true) {
            StartCoroutine("DelayRaHam");
        }
        if (iswinxuongham == true) {
            StartCoroutine("DelayXuongWin");
        }

    }


    /// <summary>
    /// Waits 0.02 seconds, then sets the "Player" animator integer to 6 on the active child.
    /// </summary>
    IEnumerator DelayDown() {
        yield return new WaitForSeconds(0.02f);
        transform.GetChild(hoavaplayer1).gameObject.GetComponent<Animator>().SetInteger("Player", 6);
       
    }
    /// <summary>
    /// Three jobs run in order each frame: a gravity tweak while falling, the scripted walk used by
    /// dichuyen, and input-driven horizontal velocity.
    /// </summary>
    void Update() {
        
        if (ishamnen == true) {
            // A fall speed between 1 and 3 units per second (exclusive) switches gravity to 1 for
            // a floatier descent. Faster than 3 changes nothing, so gravity keeps its last value;
            // -1 or above restores 3.
            if (GetComponent<Rigidbody2D>().velocity.y < -1) {
                if (GetComponent<Rigidbody2D>().velocity.y > -3) {
                    transform.GetChild(hoavaplayer1).gameObject.GetComponent<Animator>().SetInteger("Player", 3);
                    GetComponent<Rigidbody2D>().gravityScale = 1;
                }

            }
            else {
                GetComponent<Rigidbody2D>().gravityScale = 3;
            }
        }
    
        if (dichuyen == true) {
            // Translate moves the transform directly, so this walk continues even while islaco is
            // false.
            transform.Translate(speedwin * Time.deltaTime, 0, 0);
            transform.GetChild(hoavaplayer1).gameObject.GetComponent<Animator>().SetBool("isrun", true);
        }

        if (islaco == true) {
            // Zeroing each frame means no key and no button gives zero horizontal velocity when it
            // is applied below.
            moveVelocity = 0;

            // Left is checked first, so holding both directions moves left. A 180-degree Y
            // rotation mirrors the sprite to face left.
            if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A)) {
                moveVelocity = -speed;
                transform.rotation = Quaternion.Euler(0, 180, 0);
                if (grounded == true) {
                    transform.GetChild(hoavaplayer1).gameObject.GetComponent<Animator>().SetBool("isrun", true);
                }
                else {
                    transform.GetChild(hoavaplayer1).gameObject.GetComponent<Animator>().SetBool("isrun", false);
                }
            }
            else if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D)) {
                moveVelocity = speed;
                transform.rotation = Quaternion.Euler(0, 0, 0);
                if (grounded == true) {
                    transform.GetChild(hoavaplayer1).gameObject.GetComponent<Animator>().SetBool("isrun", true);
                }
                else {
                    transform.GetChild(hoavaplayer1).gameObject.GetComponent<Animator>().SetBool("isrun", false);
                }
            }
            // On the frame a key is released the speed is still applied once but the run animation
            // stops.
            if (Input.GetKeyUp(KeyCode.LeftArrow) || Input.GetKeyUp(KeyCode.A)) {
                moveVelocity = -speed;
                transform.rotation = Quaternion.Euler(0, 180, 0);
                transform.GetChild(hoavaplayer1).gameObject.GetComponent<Animator>().SetBool("isrun", false);
            }
            else if (Input.GetKeyUp(KeyCode.RightArrow) || Input.GetKeyUp(KeyCode.D)) {
                moveVelocity = speed;
                transform.rotation = Quaternion.Euler(0, 0, 0);
                transform.GetChild(hoavaplayer1).gameObject.GetComponent<Animator>().SetBool("isrun", false);
            }

       
            if (dungdenhay == true) {
                // On-screen directions override the keyboard value. The isdown, isgun and isstop
                // cases leave moveVelocity as the keys set it, and isjumb falls to default.
                switch (Control) {

                    case Moving.islerp:
                        moveVelocity = -speed;
                        transform.rotation = Quaternion.Euler(0, 180, 0);
                        if (grounded == true) {
                            transform.GetChild(hoavaplayer1).gameObject.GetComponent<Animator>().SetBool("isrun", true);
                        }
                        else {
                            transform.GetChild(hoavaplayer1).gameObject.GetComponent<Animator>().SetBool("isrun", false);
                        }
                        break;

                    case Moving.isright:
                        moveVelocity = speed;
                        transform.rotation = Quaternion.Euler(0, 0, 0);
                        if (grounded == true) {
                            transform.GetChild(hoavaplayer1).gameObject.GetComponent<Animator>().SetBool("isrun", true);
                        }
                        else {
                            transform.GetChild(hoavaplayer1).gameObject.GetComponent<Animator>().SetBool("isrun", false);

                        }

                        break;
                    case Moving.isdown:

                        break;
                    case Moving.isgun:

                        break;
                    case Moving.isstop:

                        break;
                    default:
                        break;
                }
            }
            if (isplay == true) {
                // Only x is replaced; y is kept, so gravity and jumps are not disturbed.
                GetComponent<Rigidbody2D>().velocity = new Vector2(moveVelocity, GetComponent<Rigidbody2D>().velocity.y);
            }
        }
    }
    /// <summary>
    /// Fades the active sprite: alpha drops by 0.1 every 0.1 seconds, ten times, so an opaque
    /// sprite reaches about zero after one second.
    /// </summary>
    IEnumerator Giam() {
        Color mau = transform.GetChild(hoavaplayer1).gameObject.GetComponent<SpriteRenderer>().color;


        for (int i = 0; i < 10; i++) {
            mau.a -= 0.1f;
            transform.GetChild(hoavaplayer1).gameObject.GetComponent<SpriteRenderer>().color = mau;
            yield return new WaitForSeconds(0.1f);
        }
    }
    /// <summary>
    /// While the player overlaps a pipe zone, the Down button is shown and the matching flag is set
    /// for TouchXuongHam. The latch flags let OnTriggerExit2D clear the zone flags later.
    /// </summary>
    void OnTriggerStay2D(Collider2D other) {
        if (other.gameObject.tag == "enter") {
            PanelMenu.instance.Down.SetActive(true);
            isham = true;
            ischeckvao = true;
        }
        if (other.gameObject.tag == "thoat") {
            PanelMenu.instance.Down.SetActive(true);
            isthoat = true;
            ischeckra = true;
        }
        if (other.gameObject.tag == "enterwin") {
            PanelMenu.instance.Down.SetActive(true);
            iswinxuongham = true;
            ischeckra = true;
        }
      
    }
    /// <summary>
    /// Clears a zone flag on leaving it, but only after that kind of zone has been entered at least
    /// once. The Down button is not hidden here.
    /// </summary>
    void OnTriggerExit2D(Collider2D other) {
        if (ischeckvao == true) {
            if (other.gameObject.tag == "enter") {
                isham = false;
            }
        }
        if (ischeckra == true) {
            if (other.gameObject.tag == "thoat") {
                isthoat = false;
            }
            if (other.gameObject.tag == "enterwin") {
                iswinxuongham = false;
            }
        }
    }
    /// <summary>
    /// Pipe travel for the "enterwin" zone. Physics is frozen first; if the flag is still set, the
    /// player sinks 15 × 0.04 = 0.6 units, is moved with the camera to Diemxuongwin and Diemwin,
    /// then rises 15 × 0.02 = 0.3 units before colliders, gravity and input return.
    /// </summary>
    IEnumerator DelayXuongWin() {
        GetComponent<Rigidbody2D>().gravityScale = 0;
        GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        ishamnen = false;
        isstopjubm = false;
        _isjump = false;
        // When the flag has already been cleared, the routine ends here with gravity at zero and
        // ishamnen and isstopjubm false; Jump and the next collision set gravity and isstopjubm
        // back.
        if (iswinxuongham == true) {
            islaco = false;
            yield return new WaitForSeconds(0.1f);
            GetComponent<Rigidbody2D>().gravityScale = 0;
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            gameObject.GetComponent<CircleCollider2D>().enabled = false;
            for (int i = 0; i < 15; i++) {
                yield return new WaitForSeconds(0.1f);
                transform.Translate(0, -0.04f, 0);
            }
            // Ongra's collider is off while the player moves through its space and back on
            // afterwards.
            Ongra.GetComponent<BoxCollider2D>().enabled = false;
            transform.position = Diemxuongwin.position;
            camera.transform.position = Diemwin.position;
            camera.transform.GetChild(0).gameObject.SetActive(true);
            for (int i = 0; i < 15; i++) {
                yield return new WaitForSeconds(0.1f);
                transform.Translate(0, 0.02f, 0);
            }
            gameObject.GetComponent<BoxCollider2D>().enabled = true;
            gameObject.GetComponent<CircleCollider2D>().enabled = true;
            Ongra.GetComponent<BoxCollider2D>().enabled = true;
            GetComponent<Rigidbody2D>().gravityScale = 3;
            islaco = true;
            iswinxuongham = false;
            ishamnen = true;
        }
    }
    /// <summary>
    /// Same sequence as DelayXuongWin for the "thoat" zone, but it ends at Diemdira with the camera
    /// at Cameradirakhoiham and clears isthoat.
    /// </summary>
    IEnumerator DelayRaHam() {
        GetComponent<Rigidbody2D>().gravityScale = 0;
        GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        ishamnen = false;
        isstopjubm = false;
        _isjump = false;
        if (isthoat == true) {
            islaco = false;
            yield return new WaitForSeconds(0.1f);
            GetComponent<Rigidbody2D>().gravityScale = 0;
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            gameObject.GetComponent<CircleCollider2D>().enabled = false;
            for (int i = 0; i < 15; i++) {
                yield return new WaitForSeconds(0.1f);
                transform.Translate(0, -0.04f, 0);
            }
            Ongra.GetComponent<BoxCollider2D>().enabled = false;
            transform.position = Diemdira.position;
            camera.transform.position = Cameradirakhoiham.position;
            camera.transform.GetChild(0).gameObject.SetActive(true);
            for (int i = 0; i < 15; i++) {
                yield return new WaitForSeconds(0.1f);
                transform.Translate(0, 0.02f, 0);
            }
            gameObject.GetComponent<BoxCollider2D>().enabled = true;
            gameObject.GetComponent<CircleCollider2D>().enabled = true;
            Ongra.GetComponent<BoxCollider2D>().enabled = true;
            GetComponent<Rigidbody2D>().gravityScale = 3;
            islaco = true;
            isthoat = false;
            ishamnen = true;
        }
    }
    /// <summary>
    /// Handles tagged triggers as they are first entered: pipes, lost-life zones, coin pickups, the
    /// win trigger and the "laco" goal.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other) {
        if (other.gameObject.tag == "ongnuoc") {
            // Both player colliders are turned off here, and nothing in this handler turns them
            // back on.
            gameObject.GetComponent<BoxCollider2D>().enabled = false;
            gameObject.GetComponent<CircleCollider2D>().enabled = false;
        }
        if (other.gameObject.tag == "daqua") {
            PanelMenu.instance.Down.SetActive(false);
            PlayerPrefs.SetFloat("daqua", 1);
            PlayerPrefs.Save();
        }
        if (other.gameObject.tag == "tatdown") {
            PanelMenu.instance.Down.SetActive(false);
        }
        // A life is taken from the stored count only once, thanks to motlantru. After game-over
        // handling the player object is destroyed one second later.
        if (other.gameObject.tag == "destroy") {

         stopgroud = false;
          if(motlantru ==true) {
                PlayerPrefs.SetFloat("mang", PlayerPrefs.GetFloat("mang") - 1);
                PlayerPrefs.Save();
                motlantru = false;
            }
         Groud.ismovegroud = false;
         isham = false;
         MenuGamanager.instance.GameOver();
         Quanlyamthanh.instance.mfxbackgroud.Stop();
            Quanlyamthanh.instance.PlayerGameover.Play();
            Destroy(gameObject, 1);
        }
        if (other.gameObject.tag == "boxcheck") {
            isham = false;
            ischeckbox = true;
        }
       
        // Coin pickup: the Gold counter on ManagerInt.instance goes up by one and the coin object
        // is destroyed.
        if (other.gameObject.tag == "eamcoin") {
            ScoreShow.instance.MoveScore(0);
            ManagerInt.instance.Gold++;
            ManagerInt.instance.DelayGoldand();
            Quanlyamthanh.instance.AnCoin.Play();
            Destroy(other.gameObject);
        }
        // Stops the scripted walk started by dichuyen and fades the sprite out with Giam before
        // reporting the win.
        if (other.gameObject.tag == "win") {
            Panel1.SetActive(false);
            Panel2.SetActive(false);
            Groud.ismovegroud = false;
            Quanlyamthanh.instance.WinMusic.Play();
            dichuyen = false;
            StartCoroutine("Giam");
            MenuGamanager.instance.WinGame();
        }
        // Goal handling: saves gold and progress, records the current size and sprite form for the
        // next Start, and freezes the player. A height bonus is added to the score only once.
        if (other.gameObject.tag == "laco") {
            PlayerPrefs.SetFloat("diemlv1", ManagerInt.instance.Gold);
            PlayerPrefs.Save();
            // Stores soman plus one under "khoaman" for soman 0, 1 or 2; any other value leaves
            // the key unchanged.
            if (Soman.instance.soman == 0) {
                PlayerPrefs.SetFloat("khoaman", 1);
                PlayerPrefs.Save();
            }
            if (Soman.instance.soman == 1) {
                PlayerPrefs.SetFloat("khoaman", 2);
                PlayerPrefs.Save();
            }
            if (Soman.instance.soman == 2) {
                PlayerPrefs.SetFloat("khoaman", 3);
                PlayerPrefs.Save();
            }
            isdungban = false; 
            // Stored 0 for base size and 1 for enlarged, matching the check in Start that replays
            // ChangerMybody.
            if (isbig == true) {
                PlayerPrefs.SetFloat("kiemtralonnho", 0);
                PlayerPrefs.Save();
            }
            else {
                PlayerPrefs.SetFloat("kiemtralonnho", 1);
                PlayerPrefs.Save();
            }
            if (hoavaplayer1 == 0) {
                PlayerPrefs.SetFloat("kiemtrabandan", 0);
                PlayerPrefs.Save();
            }
            else {
                PlayerPrefs.SetFloat("kiemtrabandan", 1);
                PlayerPrefs.Save();
            }
            isstopjubm = false;
            _isjump = false;
            isdungdewin = false;
            stopgroud = false;
            GetComponent<Rigidbody2D>().gravityScale = 3;
            ManagerInt.instance.isdonghodung = false;
            if (chimotlan == true) {
                // Touching the goal above y = 1.5 adds 2000, otherwise 1000. For example, at y =
                // 2.0 scorelaco rises by 2000 and MoveScore(3) is called.
                if (transform.position.y > 1.5) {
                    ScoreShow.instance.scorelaco += 2000;
                    ScoreShow.instance.MoveScore(3);
                }
                else {
                    ScoreShow.instance.scorelaco += 1000;
                    ScoreShow.instance.MoveScore(2);
                }
                chimotlan = false;
            }
            Quanlyamthanh.instance.Laco.Play();
            Quanlyamthanh.instance.mfxbackgroud.Stop();
            transform.GetChild(hoavaplayer1).gameObject.GetComponent<Animator>().SetBool("isrun", false);
            islaco = false;
            GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            // Starts the goal object's own animation through the "Laco" integer on its first
            // child.
            other.transform.GetChild(0).gameObject.GetComponent<Animator>().SetInteger("Laco", 1);
        }
    }
    /// <summary>
    /// Flashes the green channel between 0.4 and 1 fifty times, 0.2 seconds per cycle, so about ten
    /// seconds, then sets battu back to true.
    /// </summary>
    IEnumerator Nhapnhay() {
        Color nhapnhay = transform.GetChild(hoavaplayer1).gameObject.GetComponent<SpriteRenderer>().color;
        for (int i = 0; i < 50; i++) {
            nhapnhay.g = 0.4f;
            transform.GetChild(hoavaplayer1).gameObject.GetComponent<SpriteRenderer>().color = nhapnhay;
            yield return new WaitForSeconds(0.1f);
            nhapnhay.g = 1f;
            transform.GetChild(hoavaplayer1).gameObject.GetComponent<SpriteRenderer>().color = nhapnhay;
            yield return new WaitForSeconds(0.1f);
        }
        battu = true;
    }
    /// <summary>
    /// Hurt sequence for a small hit: the enemy's collider becomes a trigger for about 0.2 seconds
    /// so the player passes through, while Smaill shrinks the body and alpha steps from 0.4 to 0.5
    /// to 1.
    /// </summary>
    IEnumerator DelayTohoanho(GameObject obj) {
        isnotdie = false;
        obj.GetComponent<BoxCollider2D>().isTrigger =true; 
        Smaill();
        Color nhapnhay = transform.GetChild(hoavaplayer1).gameObject.GetComponent<SpriteRenderer>().color;
        nhapnhay.a = 0.4f;
        transform.GetChild(hoavaplayer1).gameObject.GetComponent<SpriteRenderer>().color = nhapnhay;  
        yield return new WaitForSeconds(0.1f);
        nhapnhay.a = 0.5f;
        transform.GetChild(hoavaplayer1).gameObject.GetComponent<SpriteRenderer>().color = nhapnhay;
        yield return new WaitForSeconds(0.1f);
        obj.GetComponent<BoxCollider2D>().isTrigger = false;
        nhapnhay.a = 1f;
        transform.GetChild(hoavaplayer1).gameObject.GetComponent<SpriteRenderer>().color = nhapnhay;
        isnotdie = true;
    }
    /// <summary>
    /// Switches back to the plain sprite child and deactivates PlayerHoa; called when the player is
    /// hurt.
    /// </summary>
    public void Chuyenlaiplayer1() {
        hoavaplayer1 = 0;
        Player1.SetActive(true);
        PlayerHoa.SetActive(false);
    }
    /// <summary>
    /// Handles solid contacts. Tag-specific reactions run first, then the shared grounding check,
    /// then item pickups and block hits from below.
    /// </summary>
    void OnCollisionEnter2D(Collision2D coll) {
        if (coll.gameObject.tag == "caubay" || coll.gameObject.tag == "gachthuong") {
            transform.GetChild(hoavaplayer1).gameObject.GetComponent<Animator>().SetInteger("Player", 4);

        }
        if (coll.gameObject.tag == "senbay") {
            // A stomp counts when the player's center is more than 0.4 units above the enemy.
            // Destroy takes effect at the end of the frame, so the enemy's position can still be
            // read for the replacement spawned 0.2 units lower.
            if (transform.position.y -0.4f > coll.gameObject.transform.position.y) {
                gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 8);
                Destroy(coll.gameObject);
                Instantiate(ThaytheOcSen, new Vector3(coll.gameObject.transform.position.x , coll.gameObject.transform.position.y - 0.2f, coll.gameObject.transform.position.z), Quaternion.identity);

            }
            else {
                // At base size a side hit is fatal; an enlarged player only shrinks and loses the
                // flower form.
                if (isbig ==true) {
                    Quanlyamthanh.instance.mfxbackgroud.Stop();
                    Quanlyamthanh.instance.PlayerGameover.Play();
                    MenuGamanager.instance.GameOver();
                    ismove = false;
                    isplay = false;

                    // Quaternion y is 0 when facing right, since Euler(0,0,0) gives y 0 and
                    // Euler(0,180,0) gives y 1. Facing right throws the player left with (-2, 8),
                    // otherwise right.
                    if (transform.rotation.y == 0) {
                        gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(-2, 8);
                    }
                    else {
                        gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(2, 8);
                    }


                    gameObject.GetComponent<BoxCollider2D>().enabled = false;
                    gameObject.GetComponent<CircleCollider2D>().enabled = false;

                }
                else {
                    Quanlyamthanh.instance.Playerdie1.Play();
                    StartCoroutine(DelayTohoanho(coll.gameObject));
                    Chuyenlaiplayer1();

                }
                

            }

        }
        // Any contact re-enables jumping, which OnCollisionExit2D or the coroutines may have
        // blocked.
        isstopjubm = true;
        // Grounded only when the contact is below the player and vertical speed is within ±0.1, so
        // side or ceiling contacts during a fall do not count.
        if (transform.position.y > coll.gameObject.transform.position.y) {
            if (GetComponent<Rigidbody2D>().velocity.y >= -0.1f) {
                if (GetComponent<Rigidbody2D>().velocity.y <= 0.1f) {
                    grounded = true;
                    transform.GetChild(hoavaplayer1).gameObject.GetComponent<Animator>().SetInteger("Player", 4);
                }

            }

        }
        // Objects tagged "thangcuon" ground the player even while moving vertically.
        if (transform.position.y > coll.gameObject.transform.position.y && coll.gameObject.tag == "thangcuon") {

            grounded = true;
            transform.GetChild(hoavaplayer1).gameObject.GetComponent<Animator>().SetInteger("Player", 4);

        }
        if (coll.gameObject.tag == "sao") {
            Quanlyamthanh.instance.Anitem.Play();
            battu = false;
            Destroy(coll.gameObject);
            StartCoroutine("Nhapnhay");
        }
        if (coll.gameObject.tag == "hoa") {
            GetComponent<Rigidbody2D>().gravityScale = 3;
            Quanlyamthanh.instance.Anitem.Play();
            Destroy(coll.gameObject);
            // At base size the flower grows the body. When already enlarged, it switches to the
            // PlayerHoa child instead.
            if (isbig == true) {
                StartCoroutine("ChangerMybody");
            }
            else {
                hoavaplayer1 = 1;
                Player1.SetActive(false);
                PlayerHoa.SetActive(true);
            }

        }
        if (coll.gameObject.tag == "ansao") {
            // Block-from-below test used by each item block: the block must be higher and its x
            // within 0.2 of the player's x. The block's first child acts as an "unused" marker, so
            // each block gives its item only once.
            if (transform.position.y < coll.transform.position.y) {
                if (transform.position.x < coll.gameObject.transform.position.x + 0.2f) {
                    if (coll.gameObject.transform.position.x - 0.2f < transform.position.x) {
                        if (coll.transform.GetChild(0).gameObject.active) {
                            Quanlyamthanh.instance.Sinhitem.Play();
                            Instantiate(Sao, new Vector3(coll.gameObject.transform.position.x, coll.gameObject.transform.position.y + 0.5f, coll.gameObject.transform.position.z), Quaternion.identity);

                        }
                        coll.transform.GetChild(0).gameObject.SetActive(false);

                    }
                }

            }
        }
        if (coll.gameObject.tag == "sinhhoa") {
            if (transform.position.y < coll.transform.position.y) {
                if (transform.position.x < coll.gameObject.transform.position.x + 0.2f) {
                    if (coll.gameObject.transform.position.x - 0.2f < transform.position.x) {
                        if (coll.transform.GetChild(0).gameObject.active) {
                            Quanlyamthanh.instance.Sinhitem.Play();
                            Instantiate(HoaDan, new Vector3(coll.gameObject.transform.position.x, coll.gameObject.transform.position.y, coll.gameObject.transform.position.z), Quaternion.identity);
                        }
                        coll.transform.GetChild(0).gameObject.SetActive(false);
                    }
                }

            }
        }

        if (coll.gameObject.tag == "namdo") {
            if (transform.position.y < coll.transform.position.y) {
                if (transform.position.x < coll.gameObject.transform.position.x + 0.2f) {
                    if (coll.gameObject.transform.position.x - 0.2f < transform.position.x) {
                        if (coll.transform.GetChild(0).gameObject.active) {
                            Quanlyamthanh.instance.Sinhitem.Play();
                            Instantiate(Namdo, new Vector3(coll.gameObject.transform.position.x, coll.gameObject.transform.position.y, coll.gameObject.transform.position.z), Quaternion.identity);
                        }
                        coll.transform.GetChild(0).gameObject.SetActive(false);
                    }
                }

            }
        }
        if (coll.gameObject.tag == "Gachnhieucoin") {
            if (transform.position.y < coll.transform.position.y) {
                if (transform.position.x < coll.gameObject.transform.position.x + 0.2f) {
                    if (coll.gameObject.transform.position.x - 0.2f < transform.position.x) {
                        if (coll.transform.GetChild(0).gameObject.active) {
                            ScoreShow.instance.MoveScore(1);
                            ManagerInt.instance.Gold++;
                            ManagerInt.instance.DelayScoreand();
                            ManagerInt.instance.DelayGoldand();
                            Instantiate(coin, new Vector3(coll.gameObject.transform.position.x, coll.gameObject.transform.position.y + 0.5f, coll.gameObject.transform.position.z), Quaternion.identity);
                            // Counts the coins given by this block; once the count reaches 5 the
                            // marker is hidden. Hits 1 to 4 and the fifth hit each spawn a coin,
                            // and later hits give nothing.
                            count[coll.gameObject] = count.GetValueOrDefault(coll.gameObject) + 1;
                        }
                        if (count.GetValueOrDefault(coll.gameObject) >= 5) {
                            coll.transform.GetChild(0).gameObject.SetActive(false);
                        }
                    }
                }

            }
        }
        if (coll.gameObject.tag == "coin") {
            if (transform.position.y < coll.transform.position.y) {
                if (transform.position.x < coll.gameObject.transform.position.x + 0.2f) {
                    if (coll.gameObject.transform.position.x - 0.2f < transform.position.x) {
                        if (coll.transform.GetChild(0).gameObject.active) {
                            ScoreShow.instance.MoveScore(1);
                            ManagerInt.instance.Gold++;
                            ManagerInt.instance.DelayScoreand();
                            ManagerInt.instance.DelayGoldand();
                            Instantiate(coin, new Vector3(coll.gameObject.transform.position.x, coll.gameObject.transform.position.y + 0.5f, coll.gameObject.transform.position.z), Quaternion.identity);
                            Quanlyamthanh.instance.AnCoin.Play();
                        }
                        coll.transform.GetChild(0).gameObject.SetActive(false);
                    }
                }

            }
        }
        if (coll.gameObject.tag == "gachup") {
            if (transform.position.y < coll.transform.position.y) {
                if (transform.position.x < coll.gameObject.transform.position.x + 0.2f) {
                    if (transform.position.x > coll.gameObject.transform.position.x - 0.2f) {


                        // Hitting a block from below cuts the jump short and opens the head
                        // collider for 0.1 seconds.
                        isstopjubm = false;
                        _isjump = false;
                        StartCoroutine("Delayboxplayer");
                        // At base size the block only bumps up and down; enlarged, it breaks and a
                        // particle effect is spawned and destroyed after 0.3 seconds.
                        if (isbig == true) {
                            Quanlyamthanh.instance.Vagach.Play();
                            StartCoroutine(MoveGach(coll.gameObject));
                        }
                        else {
                            Quanlyamthanh.instance.Phagach.Play();
                            Destroy(coll.gameObject);
                            Destroy(Instantiate(particalgach, new Vector3(coll.gameObject.transform.position.x + 0.7f, coll.gameObject.transform.position.y, coll.gameObject.transform.position.z), Quaternion.identity), 0.3f);
                        }

                    }

                }
            }
        }
        if (coll.gameObject.tag == "gachxanh") {
            if (transform.position.y < coll.transform.position.y) {
                if (transform.position.x < coll.gameObject.transform.position.x + 0.2f) {
                    if (transform.position.x > coll.gameObject.transform.position.x - 0.2f) {


                        isstopjubm = false;
                        _isjump = false;
                        StartCoroutine("Delayboxplayer");
                        if (isbig == true) {
                            Quanlyamthanh.instance.Vagach.Play();
                            StartCoroutine(MoveGach(coll.gameObject));

                        }
                        else {
                            Quanlyamthanh.instance.Phagach.Play();
                            Destroy(coll.gameObject);
                            Destroy(Instantiate(particalxanh, new Vector3(coll.gameObject.transform.position.x + 1.3f, coll.gameObject.transform.position.y + 0.5f, coll.gameObject.transform.position.z), Quaternion.identity), 0.3f);
                        }

                    }

                }
            }
        }

        // Picking up this item stops the player and starts growth directly, without checking
        // isbig; ChangerMybody itself only grows when isbig is true.
        if (coll.gameObject.tag == "annamdo") {

            Quanlyamthanh.instance.Anitem.Play();
            GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            Destroy(coll.gameObject);
            StartCoroutine("ChangerMybody");
        }

    }
    /// <summary>
    /// Opens child 2's box collider for 0.1 seconds so objects touching it during a head hit are
    /// detected.
    /// </summary>
    IEnumerator Delayboxplayer() {
        transform.GetChild(2).gameObject.GetComponent<BoxCollider2D>().enabled = true;
        yield return new WaitForSeconds(0.1f);
        transform.GetChild(2).gameObject.GetComponent<BoxCollider2D>().enabled = false;
    }
    /// <summary>
    /// Leaving any contact while moving downward blocks jumping until the next collision sets
    /// isstopjubm again, so walking off a ledge cannot start a jump in mid-air.
    /// </summary>
    void OnCollisionExit2D(Collision2D coll) {
        if (GetComponent<Rigidbody2D>().velocity.y < 0) {
            isstopjubm = false;
        }
    }
    /// <summary>
    /// Bumps a block: 5 steps up by 0.03, a skipped step at i = 5, then 5 steps down by 0.03, so
    /// the block ends where it began. WaitForSeconds(.001f) resumes after about one frame.
    /// </summary>
    IEnumerator MoveGach(GameObject other) {
        // For the "annamdo" tag this only waits one frame; the bump still runs.
        if (other.tag == "annamdo") {
            yield return null;
        }

        for (int i = 0; i < 11; i++) {
            if (i < 5) {
                yield return new WaitForSeconds(.001f);
                other.transform.Translate(0, 0.03f, 0);

            }
            if (i > 5) {

                yield return new WaitForSeconds(.001f);
                other.transform.Translate(0, -0.03f, 0);
            }
        }
    }

    /// <summary>
    /// Growth with a wobble: scale changes by +0.3, -0.3, +0.2, -0.2, +0.3. From a scale of 1 this
    /// gives 1.3, 1.0, 1.2, 1.0 and finally 1.3.
    /// </summary>
    IEnumerator ChangerMybody() {
        isstopjubm = false;
        if (isbig == true) {
            // isbig is cleared before the first wait, so a second call during the animation skips
            // the growth instead of adding to it.
            isbig = false;
            yield return new WaitForSeconds(.06f);
            transform.localScale = new Vector2(transform.localScale.x + 0.3f, transform.localScale.y + 0.3f);
            yield return new WaitForSeconds(.06f);
            transform.localScale = new Vector2(transform.localScale.x - 0.3f, transform.localScale.y - 0.3f);
            yield return new WaitForSeconds(.06f);

            transform.localScale = new Vector2(transform.localScale.x + 0.2f, transform.localScale.y + 0.2f);
            yield return new WaitForSeconds(.06f);
            transform.localScale = new Vector2(transform.localScale.x - 0.2f, transform.localScale.y - 0.2f);
            yield return new WaitForSeconds(.06f);
            transform.localScale = new Vector2(transform.localScale.x + 0.3f, transform.localScale.y + 0.3f);

            GetComponent<Rigidbody2D>().gravityScale = 3;
        }

    }
    /// <summary>
    /// Entry point for shrinking, throttled to once per second by ischecksmail and DelaySmall.
    /// </summary>
    public void Smaill() {
        if (ischecksmail == true) {
            StartCoroutine("DelaySmall");
            StartCoroutine("ChangerMybodySmall");
        }

    }
    IEnumerator DelaySmall() {
        ischecksmail = false;
        yield return new WaitForSeconds(1f);
        ischecksmail = true;
    }
    /// <summary>
    /// Shrinks six times by 0.05, removing the 0.3 that ChangerMybody added, and only when
    /// enlarged. Gravity is reset to 3 either way.
    /// </summary>
    IEnumerator ChangerMybodySmall() {
        if (isbig == false) {
            for (int i = 0; i < 6; i++) {
                yield return new WaitForSeconds(.06f);
                transform.localScale = new Vector2(transform.localScale.x - 0.05f, transform.localScale.y - 0.05f);

            }
            isbig = true;
        }
        GetComponent<Rigidbody2D>().gravityScale = 3;
    }
    /// <summary>
    /// Public death routine: stops following and input, then throws the player up and away from the
    /// facing direction, (-5, 12) when facing right. Colliders are turned off so the body falls
    /// through the level.
    /// </summary>
    public void OnDie() {
        Groud.ismovegroud = false;
        MenuGamanager.instance.GameOver();
        isham = false;
        ismove = false;
        isplay = false;

        if (transform.rotation.y == 0) {
            gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(-5, 12);
        }
        else {
            gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(5, 12);
        }


        gameObject.GetComponent<BoxCollider2D>().enabled = false;
        gameObject.GetComponent<CircleCollider2D>().enabled = false;
    }
    /// <summary>
    /// Directions read by Update; CheckMove only assigns islerp, isright and isstop.
    /// </summary>
    public enum Moving { islerp, isright, isjumb, isgun, isstop, isdown };
}
