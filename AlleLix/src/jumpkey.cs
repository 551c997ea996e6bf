/*
 * Reads touch input each frame and turns it into calls on the DbJumpController on the same
 * GameObject. Update hit-tests up to two touches against the button objects of the UI controller
 * held by the "fox" object's scRunFox, and records left or right in MoveState. FixedUpdate then
 * forwards MoveState to press_LR on every physics step. A small state machine makes
 * press_JUMPkeyDown fire once when the jump button starts being held, and press_JUMPkeyUp fire
 * when it stops.
 */
using System;
using UnityEngine;
using AlleLix;
using zPlayGame = AlleLix.zPlayGame;
using Random = UnityEngine.Random;

public class jumpkey : MonoBehaviour
{
    /// <summary>
    /// Must exist on this GameObject, because FixedUpdate and ResetControlState call it with no
    /// null check.
    /// </summary>
    private DbJumpController cm;
    private CameraMove cmrmove;
    /// <summary>
    /// Starts as WaitingForFirstTouch, the enum's zero value. Only that value,
    /// WaitingForSecondTouch and MovingCharacter are assigned in this class.
    /// </summary>
    private ControlState state;
    float firstTouchTime;
    float minimumTimeUntilMove =0f;
    /// <summary>
    /// ResetControlState sets both entries to -1.
    /// </summary>
    int[] fingerDown = new int[2];
    Vector2[] fingerDownPosition = new Vector2[2];
    int[] fingerDownFrame = new int[2];
    /// <summary>
    /// 0x258 is 600, so this rect covers x 0–100 and y 600–700; boos_rect starts at x 350 (0x15e).
    /// </summary>
    private Rect jump_rect =new Rect(0,0x258,100,100);     //버튼 x,y,w,h
    private Rect boos_rect =new Rect(0x15e,0x258,100,100);
    /// <summary>
    /// 0 means no steering, 1 means left and 2 means right. Update writes it and FixedUpdate reads
    /// it.
    /// </summary>
    private int MoveState = 0;

    private GameObject Fox;

    //--------------------------------------------------------------------------
      private enum ControlState
        {
            WaitingForFirstTouch,
            WaitingForSecondTouch,
            MovingCharacter,
            WaitingForMovement,
            ZoomingCamera,
            RotatingCamera,
            WaitingForNoFingers
        }

    //---------------------------------------------
    private void Start()
    {
        cm= gameObject.GetComponent<DbJumpController>();
        if (cm == null)
        {
           print("null CharacterMain script");
        }
  
        // Update calls Fox.GetComponent<scRunFox>() whenever a finger is down, so an object named
        // "fox" must exist.
        Fox = GameObject.Find("fox");
         cmrmove=gameObject.GetComponent<CameraMove>();
        GameObject playerCameraGameObject = GameObject.Find("fox/Camera1");
        GameObject bossCameraGameObject = GameObject.Find("fox/Camera2");
        GameObject eCantLmt = GameObject.Find("Cube_ex");
    }
      //---------------------------------------------
     void ResetControlState()
        {
            // press_JUMPkeyUp is sent only after press_JUMPkeyDown has put the state in
            // MovingCharacter, so repeated resets while no jump is held send no extra releases.
            if (state == ControlState.MovingCharacter)
            {
                cm.press_JUMPkeyUp();
            }
            state = ControlState.WaitingForFirstTouch;
            fingerDown[0] = -1;
            fingerDown[1] = -1;
        }

   
    //---------------------------------------------
    void FixedUpdate()
    {
        float h = 0;
        // For example, holding left gives h = -0.5 and holding right gives h = +0.5.
        if (MoveState == 1) h = -0.5f;
        else if (MoveState == 2) h = +0.5f;
        // This runs every physics step, so h = 0 stops steering as soon as no side button is held.
        cm.press_LR(h);  
    }

     
    //---------------------------------------------
    void Update()
    {
        int fingerCount = Input.touchCount;
        bool isjump = false;

        if (fingerCount == 0)
        {
            MoveState = 0;
            ResetControlState();
        }
        else
        {
            Touch[] touches = Input.touches;
            scRunFox scF = Fox.GetComponent<scRunFox>();

            // All three buttons are reset to the idle shade and steering stops each frame; only
            // the buttons still touched below get darkened and steer again.
            MoveState = 0;
            scF.UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.but_left].color = new Color(1, 1, 1, 0.4f);
            scF.UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.but_right].color = new Color(1, 1, 1, 0.4f);
            scF.UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.but_jump].color = new Color(1, 1, 1, 0.4f);

            // Any touches after the first two are ignored.
            for (int i = 0; i < fingerCount && i < 2; i++)
            {
                Touch touch = touches[i];
                    
                    // Touches that ended or were canceled this frame press nothing, so the buttons
                    // they were on stay in their idle shade.
                    if ((touch.phase != TouchPhase.Canceled) &&
                             (touch.phase != TouchPhase.Ended))  //손가락 안뗏을때
                { 
                    float x, y;

                    // The hit position is not taken from touch.position: touch 0 uses
                    // UICtrl.LastMousePos and touch 1 uses LastTouchPos, so UICtrl must keep these
                    // current.
                    if (i == 0) { x= scF.UICtrl.LastMousePos.x; y= scF.UICtrl.LastMousePos.y; }
                          else  { x= scF.UICtrl.LastTouchPos.x; y= scF.UICtrl.LastTouchPos.y; }

                    int chn;

                    // On a hit, chn receives the index of the matched button-attributed object in
                    // the Channel project, and the switch below treats it as an OJ_Channel.
                    if (scF.UICtrl.GetObjectFromPosition(scF.UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst,(int)x, (int)y, out chn, true,zAttrib.aButton))
                    {
                        switch ((AlleLix.zPlayGame.OJ_Channel)chn)
                        {
                         // Pause is matched, but nothing happens for it here.
                         case zPlayGame.OJ_Channel.Pause:
                                
                                break;
                         case zPlayGame.OJ_Channel.but_left:
                                MoveState = 1;  scF.UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.but_left].color = new Color(0.5f, 0.5f, 0.5f, 0.4f); break;
                         case zPlayGame.OJ_Channel.but_right:
                                MoveState = 2; scF.UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.but_right].color = new Color(0.5f, 0.5f, 0.5f, 0.4f); break;
                         case zPlayGame.OJ_Channel.but_jump:
                                scF.UICtrl.PrjLst[(int)zPlayGame.Proj.Channel].Objlst[(int)zPlayGame.OJ_Channel.but_jump].color = new Color(0.5f, 0.5f, 0.5f, 0.4f); 
                                isjump = true;
                                // On the first frame the button is held, the state moves from
                                // WaitingForFirstTouch to WaitingForSecondTouch, and the block
                                // below turns that into press_JUMPkeyDown and MovingCharacter in
                                // the same frame. On later held frames the state is left alone, so
                                // Down is not sent again.
                                if (state == ControlState.WaitingForFirstTouch) state = ControlState.WaitingForSecondTouch; break ;

                        }
                    }
                }
            }
            
           
            // If no touch lands on the jump button, the jump is released; MoveState was set above,
            // so steering continues while a side button is held.
            if (!isjump)
            {
                // Returning here also skips the Android key check at the end of Update.
                ResetControlState();
                return;
            }
            else
            {
  
                if (state == ControlState.WaitingForSecondTouch)
                {
                        cm.press_JUMPkeyDown();
                        state = ControlState.MovingCharacter;
                }
            }   
        }

        // In Unity on Android, the Escape key code corresponds to the back button.
        if (Application.platform == RuntimePlatform.Android)  
        {
            if (Input.GetKey(KeyCode.Home) || Input.GetKey(KeyCode.Escape) || Input.GetKey(KeyCode.Menu))
            {
                return;
            }
        }
    }
}
