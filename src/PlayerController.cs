/*
 * Drives the player's ship through an intro flight, then relative drag steering, camera follow, a
 * double-tap bomb and the G_V_C shooting flag. Start finds the GameController and main camera by
 * tag, picks a speed from G_V_C.characterId, and uses CanBoom to set G_V_C.isBoom after 1.5
 * seconds. Each Update checks for a double tap, advances the intro timer, and records the press
 * that starts a drag. Steering runs only while _consolePlane is true, which Update sets once the
 * intro ends. From then on the ship is also clamped to boundary every frame.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The area that holds the ship once its intro flight is over.
/// </summary>
[System.Serializable]
public class Boundary
{
    /// <summary>
    /// World-space limits that Update passes to Mathf.Clamp for the ship's x and y.
    /// </summary>
    public float xMin, xMax, yMin, yMax;
}

public class PlayerController : MonoBehaviour
{
    public Boundary boundary;


    private bool isMouseDown;

    private Vector3 initPosition;  //鼠标第一次点击的点
    private Vector3 initPlanePosition; //鼠标第一次点击飞机的点
    private Vector3 lastPosition ;   //后一次鼠标点击的点（移动位置）
    private Vector3 lastPlanePosition;//飞机最后的点
    /// <summary>
    /// False during the intro flight; once true, drag steering and boundary clamping take over.
    /// </summary>
    public bool _consolePlane;

    public GameObject[] boom;
    public float timer;
    GameController gameController;
    public AudioClip noBoomSound;
    /// <summary>
    /// Holds 1 while BombCD's one-second cooldown runs and 0 otherwise; a double tap can only bomb
    /// at 0.
    /// </summary>
    float timerBombCD;

    /// <summary>
    /// Real-time stamps of the current and previous press, compared to detect a double tap.
    /// </summary>
    private float lastPressTime, pressTime;
    GameObject cameraObj;
    public GameObject baohu;
    /// <summary>
    /// Multiplier on the mouse drag distance, overwritten every frame from G_V_C.caozuoLingmingdu.
    /// </summary>
    public float offSetLvl = 1f;
    public float speed = 6.0f;

    /// <summary>
    /// Waits s seconds, then writes canBoom into G_V_C.isBoom; Start uses it to hold off bombs for
    /// 1.5 seconds.
    /// </summary>
    IEnumerator CanBoom(bool canBoom, float s)
    {
        yield return new WaitForSeconds(s);
        G_V_C.isBoom = canBoom;
    }

    // Use this for initialization
    void Start()
    {
    
        gameController =GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
        cameraObj = GameObject.FindGameObjectWithTag("MainCamera");
        noBoomSound = gameController.soundNoBoom;
        StartCoroutine(CanBoom(true, 1.5f));
        // Starts the ship at (0, -5) so the intro flight moves it from there.
        transform.position = new Vector3(0, -5, 0);
        // Character ids with no case here leave speed at its serialized value.
        switch(G_V_C.characterId)
        {
            case 0:
                SetMoveSpeed(10);
                break;
            case 1:
                SetMoveSpeed(8);
                break;
            case 2:
                SetMoveSpeed(8);
                break;
            case 3:
                SetMoveSpeed(10);
                break;
            case 4:
                SetMoveSpeed(10);
                break;
            case 5:
                SetMoveSpeed(8);
                break;
            case 6:
                SetMoveSpeed(10);
                break;
            case 7:
                SetMoveSpeed(8);
                break;
            case 8:
                SetMoveSpeed(10);
                break;
            case 9:
                SetMoveSpeed(8);
                break;
            case 10:
                SetMoveSpeed(10);
                break;
            case 11:
                SetMoveSpeed(12);
                break;
            case 12:
                SetMoveSpeed(12);
                break;
            case 13:
                SetMoveSpeed(14);
                break;
            case 14:
                SetMoveSpeed(12);
                break;
            case 15:
                SetMoveSpeed(12);
                break;
            case 16:
                SetMoveSpeed(12);
                break;

        }
    }
    /// <summary>
    /// With G_V_C.isMoveUp set, the character's speed gets one extra unit, so 8 becomes 9.
    /// </summary>
    void SetMoveSpeed(int ms)
    {
        if(G_V_C.isMoveUp)
        {
            speed = ms + 1;
        }
        else
        {
            speed = ms;
        }
    }
    public void SetSpeedAdd(int n)
    {
        speed = speed + n;
    }
    // Update is called once per frame
    void Update()
    {
        offSetLvl = G_V_C.caozuoLingmingdu;

        if (Input.GetMouseButtonDown(0) && G_V_C.isBoom)
        {
            pressTime = Time.realtimeSinceStartup;
            // Two presses less than 0.2 s apart in real time count as a double tap. If no cooldown
            // is running, the ship bombs and starts the 1 s cooldown. Using real time keeps the
            // window independent of Time.timeScale.
            if (pressTime - lastPressTime < 0.2f && timerBombCD == 0)
            {
                Debug.Log("双击放炸弹");
                Boom();
                StartCoroutine(BombCD());
            }
            // Stored on every press, so a third quick tap pairs with the second.
            lastPressTime = pressTime;
        }


        // The intro rises at 5 units/s for about 0.8 s, then sinks at 3 units/s for about 0.8 s.
        // That is a net climb of roughly 1.6 units from y = -5 before control is handed over.
        timer += Time.deltaTime;
        if (timer < 0.8f)
        {
            transform.Translate(Vector3.up * 5 * Time.deltaTime);
        }
        else if (timer >= 0.8f && timer <= 1.6f)
        {
            transform.Translate(Vector3.down * 3 * Time.deltaTime);
        }
        else
        {
            _consolePlane = true;
        }


        // The drag anchor records both the world point pressed and the ship's position at that
        // moment. It also raises G_V_C.isShoot, which stays on until release.
        if (Input.GetMouseButtonDown(0))
        {
            isMouseDown = true;
            //计算鼠标第一次点击的点
            initPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);//鼠标位置
            //计算出第一次鼠标点击飞机的点
            initPlanePosition = this.transform.position;
            G_V_C.isShoot = true;
        }

        if (Input.GetMouseButtonUp(0))
        {
            isMouseDown = false;
            G_V_C.isShoot = false;
        }


        if (isMouseDown && _consolePlane)
        {
            //计算后一次鼠标点击的点
            lastPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Vector3 dis = lastPosition - initPosition;//后一次鼠标点击的点减去第一次点击的点=鼠标移动的位置
            // The target is the ship's start point plus the scaled drag, so the ship follows the
            // finger's motion rather than jumping to it. For example, a 2-unit drag with offSetLvl
            // 1.5 aims 3 units away. MoveTowards caps each step at speed × deltaTime.
            lastPlanePosition = initPlanePosition + (dis * offSetLvl);
           transform.position = Vector3.MoveTowards(transform.position, lastPlanePosition, speed * Time.deltaTime);

            // Camera x eases toward one fifth of the target x at one fifth of the ship's speed,
            // with y forced to 0 and z to -10.
            cameraObj.transform.position = Vector3.MoveTowards(new Vector3(cameraObj.transform.position.x, 0, -10), 
                new Vector3(lastPlanePosition.x * 0.2f, 0, -10), speed * 0.2f * Time.deltaTime);

            // Keeps the camera's x between -1 and 1.
            cameraObj.transform.position = new Vector3(Mathf.Clamp(cameraObj.transform.position.x, -1, 1), 0, -10);
        }
        if (_consolePlane)
        {
            transform.position = new Vector3(
              Mathf.Clamp(transform.position.x, boundary.xMin, boundary.xMax),
              Mathf.Clamp(transform.position.y, boundary.yMin, boundary.yMax),
              0.0f
            );
        }

        
    }

    /// <summary>
    /// Spends one bomb when G_V_C.isBoom is set and G_V_C.boomV is positive. Character 15 uses
    /// boom[1]; character 16 with a live gameObjCharacter uses boom[2] plus baohu at that object;
    /// every other case uses boom[0] at (0, -5). Otherwise it calls BoomUIText and plays
    /// noBoomSound at the ship.
    /// </summary>
    public void Boom()
    {
       
        if (G_V_C.isBoom && G_V_C.boomV > 0)
        {
            if (G_V_C.characterId == 15)
            {
                Instantiate(boom[1], new Vector3(0, -5f, 0), Quaternion.identity);
            }
            else if (G_V_C.characterId == 16 && G_V_C.gameObjCharacter)
            {
                Instantiate(boom[2], G_V_C.gameObjCharacter.transform.position, Quaternion.identity);
                Instantiate(baohu, G_V_C.gameObjCharacter.transform.position, Quaternion.identity);
            }
            else
            {
                Instantiate(boom[0], new Vector3(0, -5f, 0), Quaternion.identity);
            }
            G_V_C.boomV--;
           
        }
        else
        {
            Debug.Log("no BOOM!");
            gameController.BoomUIText();
           AudioSource.PlayClipAtPoint(noBoomSound, transform.position);
        }
    }
    /// <summary>
    /// Keeps timerBombCD at 1 for one second so Update ignores double taps until it returns to 0.
    /// </summary>
    IEnumerator BombCD()
    {
        timerBombCD = 1;
        yield return new WaitForSeconds(1);
        timerBombCD = 0;
    }
}
