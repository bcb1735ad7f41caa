/*
 * Keeps the camera on a look target in LateUpdate, which is the player unless setTarget names
 * another. The camera eases toward an X target (CameraPositionX), a height offset (heigh) and a Z
 * offset (wide). Update stores the camera's own per-frame movement in curMoveV3 for background
 * scripts to read. The framing values are eased by game mode and player state, changed for a time
 * by the zoom, attack, skill and win methods, and restored from copies saved in Awake and Start.
 * setCameraStop and the Fly game mode suspend following, and Awake puts the instance in self.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// One room's Z span, taken from the positions of two transforms. Attack mode uses it to frame the
/// player inside a room.
/// </summary>
[Serializable]
public class romArea
{
    public Transform start;
    public Transform end;
}
public class CameraMgr : MonoBehaviour
{

    public static CameraMgr self;

    public romArea[] rooms;
    [NonSerialized]
    public Transform thisTF;
    [NonSerialized]
    public Camera thisCamera;
    public Transform lookTarget;
    // the height added to the looktarget's position
    public float heigh;
    // as above, wide is the z axis, deepth is the x axis
    public float wide;
    public float deepth;
    /// <summary>
    /// Height band for the target while airborne; outside it the camera stops tracking. With both
    /// at their default 0, only a target at exactly Y 0 passes.
    /// </summary>
    public float maxH = 0f;
    public float minH = 0f;

    private bool isFindTarget;
    private float saveAttackDepth;
    private float saveHigh;
    public Vector3 lastPositonV3;
    private Vector3 initPositionV3;

    /// <summary>
    /// Camera movement over the last frame, set in Update. X and Y are zeroed while the camera is
    /// within 1 unit of its starting height or below it.
    /// </summary>
    public Vector3 curMoveV3;

    /// <summary>
    /// Lerp rate factor per second. The zoom and skill methods multiply it by 4 and by 0.25, so
    /// each change needs its partner to return to 10.
    /// </summary>
    private float cameraDampSpeed = 10f;
    /// <summary>
    /// X position the camera eases toward: the target's X plus a multiple of savedeepth.
    /// </summary>
    private float CameraPositionX = 0;

    public bool isHeighMoveWithPlayer = false;
    private float tempY;

    private bool isStop;

    [Range(0f, 2f)]
    public float attckDeepth;
    [Range(0f, 2f)]
    public float winDeepth;
    private float oldCameraPosX;
    /// <summary>
    /// True while a zoom holds the framing. LateUpdate then stops easing wide back and skips the Z
    /// snap before each grounded or wall lerp.
    /// </summary>
    private bool boolnear;
    [Range(0f, 1f)]
    public float nearScale;
    [Range(0f, 1f)]
    public float wideScale;
    /// <summary>
    /// Baseline deepth and wide, captured in Start and by a zoom that starts from rest. X offsets
    /// and the eased return of wide are measured from them.
    /// </summary>
    private float savedeepth, savewide;
    public GameObject skillCamera;

    /// <summary>
    /// When set, LateUpdate eases the main camera's field of view toward targetView every frame.
    /// </summary>
    bool slerp;
    int targetView;

    //控制镜头的震动
    bool isshack;

    // Use this for initialization
    void Awake()
    {
        // let the gameobject be static
        self = this;

        thisTF = transform;
        thisCamera = GetComponent<Camera>();
        saveAttackDepth = attckDeepth;
        saveHigh = heigh;
    }
    void Start()
    {
        // Baselines are taken after inspector values are applied and before LateUpdate first reads
        // them.
        savewide = wide;
        savedeepth = deepth;

        lastPositonV3 = thisTF.position;
        isStop = false;
    }
    /// <summary>
    /// Switches the target and glides the camera's Z to it over 0.5 seconds. Following is suspended
    /// during the glide so LateUpdate doesn't fight the tween, and SetUpdate(true) makes the tween
    /// ignore the time scale.
    /// </summary>
    public void setTarget(Transform target, bool isUnscalTime)
    {
        lookTarget = target;
        setCameraStop(true);
        thisTF.DOMoveZ(lookTarget.position.z, 0.5f).SetUpdate(true).OnComplete(() =>
        {
            setCameraStop(false);
        });
        TimeScale.SetPause(isUnscalTime);
    }
    void Update()
    {
        curMoveV3 = thisTF.position - lastPositonV3;
        lastPositonV3 = thisTF.position;
        // Example: with a start height of 5, a camera at Y 5.8 is 0.8 away, so only Z is kept; at
        // Y 6.5 the full movement is kept. initPositionV3 stays zero until LateUpdate first finds
        // the target.
        if (Mathf.Abs(thisTF.position.y - initPositionV3.y) <= 1f
            || thisTF.position.y <= initPositionV3.y)
        {
            curMoveV3 = new Vector3(0f, 0f, curMoveV3.z);
        }
    }
    private float refrencePlayerPosZ;
    // LateUpdate is called once per frame
    void LateUpdate()
    {
        // Fly mode and setCameraStop freeze the camera here, while Update keeps measuring its
        // movement.
        if (Data.self == null || Data.self.curGameMode == GameMode.Fly || isStop)
        {
            return;
        }
        if (lookTarget == null)
        {
            // The fallback runs only once: if the target is lost later, following stops instead of
            // picking the player again.
            if (isFindTarget || Player.self == null)
            {
                return;
            }
            isFindTarget = true;
            lookTarget = Player.self.myTF;
            // Snaps to the framing once and takes that position as the reference height for
            // curMoveV3.
            SetMoveToLookTarget();
            initPositionV3 = thisTF.position;
        }
        if (slerp)
        {
            // The rate is 1/duration per second, about 1.1 with duration 0.9, so the view
            // approaches targetView gradually.
            Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, targetView, (1 / duration) * Time.deltaTime);
        }
        // The first room holding the player's Z sets deepth and wide. Outside every room both are
        // left unchanged.
        if (Data.self.curGameMode == GameMode.Attack)
        {
            for (int i = 0; i < rooms.Length; i++)
            {
                if (Player.self.myTF.position.z > rooms[i].start.position.z)
                {
                    if (Player.self.myTF.position.z < rooms[i].end.position.z)
                    {
                        // More than 3 units past the room start and more than 4 before its end
                        // counts as the interior, where wide drifts to 0 at 0.08 of the normal
                        // rate.
                        if (Player.self.myTF.position.z > rooms[i].start.position.z + 3f)
                        {
                            if (Player.self.myTF.position.z + 4f < rooms[i].end.position.z)
                            {
                                deepth = Mathf.Lerp(deepth, attckDeepth * savedeepth, Time.deltaTime * cameraDampSpeed);
                                wide = Mathf.Lerp(wide, 0f, Time.deltaTime * cameraDampSpeed * 0.08f);
                                break;
                            }
                        }
                        // Near an edge, while deepth is still over 0.5 from the attack depth and
                        // the player is more than 1 unit from the end, wide eases toward start -
                        // player + 4, which keeps the camera's Z at start + 4. Example: start 10
                        // and player 11 give wide 3 and camera Z 14. Otherwise wide drops to 0 at
                        // once.
                        deepth = Mathf.Lerp(deepth, attckDeepth * savedeepth, Time.deltaTime * cameraDampSpeed);
                        if (Mathf.Abs(deepth - attckDeepth * savedeepth) > 0.5f)
                        {
                            if (Player.self.myTF.position.z + 1f < rooms[i].end.position.z)
                            {
                                wide = Mathf.Lerp(wide, rooms[i].start.position.z - Player.self.myTF.position.z + 4f, Time.deltaTime * cameraDampSpeed);
                                break;
                            }
                        }
                        wide = 0f;
                        break;
                    }
                }
            }
        }
        else if (Player.self.curStateType == Player.StateEnum.Dash)
        {
            // Dash eases wide to 0 slowly, JieTi at the full rate; both put deepth back to its
            // baseline.
            wide = Mathf.Lerp(wide, 0, Time.deltaTime * cameraDampSpeed * 0.1f);
            deepth = savedeepth;
        }
        else if (Player.self.curStateType == Player.StateEnum.JieTi)
        {
            wide = Mathf.Lerp(wide, 0, Time.deltaTime * cameraDampSpeed);
            deepth = savedeepth;
        }

        else if (!boolnear)
        {
            wide = Mathf.Lerp(wide, savewide, Time.deltaTime * cameraDampSpeed * 0.1f);
            deepth = savedeepth;
        }

        // Grounded: Z first snaps to the target's Z plus wide unless zooming, then all three axes
        // ease toward the framing. The wall branch does the same 1.5 times faster.
        if (Player.self.isCollideGround)
        {
            if (!boolnear)
            {
                thisTF.position = new Vector3(thisTF.position.x, thisTF.position.y, (lookTarget.position.z + wide));
            }
            // With isHeighMoveWithPlayer set, the current Y is kept, so the height doesn't follow
            // the target.
            tempY = isHeighMoveWithPlayer ? thisTF.position.y : lookTarget.position.y + heigh;
            thisTF.position = Vector3.Lerp(thisTF.position, new Vector3(CameraPositionX, tempY, (lookTarget.position.z + wide)), Time.deltaTime * cameraDampSpeed);
        }
        else if (Player.self.isCollideWall)
        {
            if (!boolnear)
            {
                thisTF.position = new Vector3(thisTF.position.x, thisTF.position.y, (lookTarget.position.z + wide));
            }
            tempY = isHeighMoveWithPlayer ? thisTF.position.y : lookTarget.position.y + heigh;
            thisTF.position = Vector3.Lerp(thisTF.position, new Vector3(CameraPositionX, tempY, (lookTarget.position.z + wide)), Time.deltaTime * cameraDampSpeed * 1.5f);
        }
        else
        {
            // Airborne on a rope or out of control, the camera eases at 10 times the rate before
            // the height checks.
            if (Player.self.isOnRope)
            {
                tempY = isHeighMoveWithPlayer ? thisTF.position.y : lookTarget.position.y + heigh;
                thisTF.position = Vector3.Lerp(thisTF.position, new Vector3(CameraPositionX, tempY, (lookTarget.position.z + wide)), Time.deltaTime * cameraDampSpeed * 10f);
            }
            else if (Player.self.IsDisControl)
            {
                tempY = isHeighMoveWithPlayer ? thisTF.position.y : lookTarget.position.y + heigh;
                thisTF.position = Vector3.Lerp(thisTF.position, new Vector3(CameraPositionX, tempY, (lookTarget.position.z + wide)), Time.deltaTime * cameraDampSpeed * 10f);
            }
            // Outside minH..maxH, the camera keeps its height and Z this frame.
            if (lookTarget.position.y < minH)
            {
                return;
            }
            if (lookTarget.position.y > maxH)
            {
                return;
            }
            // While airborne the camera only follows downward: if the wanted height is below it, Z
            // snaps and Y eases down. If the target rises, only Z follows and Y holds until a
            // grounded or wall frame.
            if (lookTarget.position.y + heigh < thisTF.position.y)
            {
                thisTF.position = new Vector3(thisTF.position.x, thisTF.position.y, (lookTarget.position.z + wide));
                thisTF.position = Vector3.Lerp(thisTF.position, new Vector3(CameraPositionX, lookTarget.position.y + heigh, (lookTarget.position.z + wide)), Time.deltaTime * cameraDampSpeed);
            }
            else
            {
                thisTF.position = new Vector3(thisTF.position.x, thisTF.position.y, (lookTarget.position.z + wide));
            }
        }

    }

    /// <summary>
    /// Places the camera at the target plus savedeepth on X, heigh on Y and wide on Z, and stores
    /// that X as the lerp target. It needs savedeepth, which Start sets.
    /// </summary>
    public void SetMoveToLookTarget()
    {
        thisTF.position = new Vector3(lookTarget.position.x + savedeepth, lookTarget.position.y + heigh, lookTarget.position.z + wide);
        CameraPositionX = lookTarget.position.x + savedeepth;
    }

    //停止镜头移动
    public void setCameraStop(bool Stop)
    {
        isStop = Stop;
    }
    //镜头拉进
    public void cameraNear()
    {
        // Starts the timed zoom. Nothing guards the coroutine, so calls can overlap.
        StartCoroutine(near());
    }
    IEnumerator near()
    {
        // A faster lerp makes the zoom quick; the 0.25 at the end undoes it.
        cameraDampSpeed = cameraDampSpeed * 4f;
        // A zoom already running keeps the base framing it saved.
        if (!boolnear)
        {
            savedeepth = deepth;
            savewide = wide;
        }
        boolnear = true;
        // Example: savedeepth 6 and nearScale 0.5 give deepth 3.
        deepth = nearScale * savedeepth;
        wide = wideScale * savewide;
        // WaitForSeconds counts scaled time, so at timescale 0.4 the 0.9-second wait lasts 2.25
        // real seconds.
        Time.timeScale = timescale;
        yield return new WaitForSeconds(duration);
        Time.timeScale = 1f;
        // Restores the framing, but boolnear stays true for one more duration so LateUpdate
        // doesn't ease wide meanwhile.
        deepth = savedeepth;
        wide = savewide;
        yield return new WaitForSeconds(duration);
        boolnear = false;
        cameraDampSpeed = cameraDampSpeed * 0.25f;
    }

    //镜头打开
    public void skillCameraOpen(bool isOpen, int view)
    {
        skillCamera.SetActive(isOpen);
        skillCamera.GetComponent<Camera>().fieldOfView = view;
    }
    public void skillCameraOpen(bool isOpen)
    {
        skillCamera.SetActive(isOpen);
    }
    public void setCameraView(int view)
    {
        // Cancels any lerp started by setCmaeraViewSlerp so the value set here stays.
        slerp = false;
        Camera.main.fieldOfView = view;
    }
    public void setCmaeraViewSlerp(int end, float duration)
    {
        // The lerp rate comes from the duration field.
        slerp = true;
        targetView = end;
    }
    /// <summary>
    /// Both zoom waits last this long; timescale is the slow-motion factor during the first wait.
    /// </summary>
    float duration = 0.9f;
    [Range(0f, 1f)]
    float timescale = 0.4f;
    public void setAttackCameraDepth(bool isAttack)
    {
        if (isAttack)
        {
            // The X target becomes attckDeepth times the baseline offset. heigh is multiplied, not
            // set, so repeated true calls compound: heigh 3 with attackHeigh 1.5 gives 4.5, then
            // 6.75. A false call restores both.
            CameraPositionX = lookTarget.position.x + savedeepth * attckDeepth;
            heigh *= attackHeigh;
        }
        else
        {
            CameraPositionX = lookTarget.position.x + savedeepth;
            heigh = saveHigh;
        }
    }
    float skillDepth = 2f;
    [Range(0f, 2f)]
    public float attackHeigh = 1f;
    float skillHeigh = 2f;
    public void SetSkillCameraDepth(bool isSkill)
    {
        if (isSkill)
        {
            // Remembers the current X target so that leaving the skill view returns to it rather
            // than to the baseline.
            oldCameraPosX = CameraPositionX;
            CameraPositionX = lookTarget.position.x + savedeepth * skillDepth;
            heigh *= skillHeigh;
        }
        else
        {
            CameraPositionX = oldCameraPosX;
            heigh = saveHigh;

            // Damping drops to a quarter so the return is slow; the callback given to
            // Tool.SetCoroutine with 2f multiplies it back by 4.
            cameraDampSpeed = cameraDampSpeed * 0.25f;
            Tool.SetCoroutine(this, () =>
            {
                cameraDampSpeed = cameraDampSpeed * 4f;
            }, 2f);
        }
    }
    public void setWinCameraDepth()
    {
        // The same zoom as near but with no timed restore: boolnear and the quadrupled damping
        // stay set, and the X target becomes winDeepth times the baseline.
        cameraDampSpeed = cameraDampSpeed * 4f;
        // A zoom already running keeps the base framing it saved.
        if (!boolnear)
        {
            savedeepth = deepth;
            savewide = wide;
        }
        boolnear = true;
        deepth = nearScale * savedeepth;
        wide = wideScale * savewide;
        CameraPositionX = lookTarget.position.x + savedeepth * winDeepth;
    }

    /// <summary>
    /// 镜头震动
    /// </summary>
    public void shakeScreen()
    {
        // isshack blocks overlapping shakes and is shared with shakeScene.
        if (!isshack)
        {
            isshack = true;
            // Two 0.05-second steps: up 0.15, then down 0.15 from wherever the first step ended.
            thisTF.DOLocalMoveY(thisTF.localPosition.y + 0.15f, 0.05f).SetLoops(1, LoopType.Yoyo).OnComplete(() =>
            {

                thisTF.DOLocalMoveY(thisTF.localPosition.y - 0.15f, 0.05f).SetLoops(1, LoopType.Yoyo).OnComplete(() =>
                {
                    isshack = false;
                });

            });
        }

    }
    public void shakeScene()
    {
        if (!isshack)
        {
            isshack = true;
            // Four chained steps: up 0.5; down 0.5; up 0.3 and back (2 yoyo loops); then down 0.2,
            // back and down again (3 loops). Each offset is measured from the position when that
            // step starts.
            transform.DOLocalMoveY(transform.localPosition.y + 0.5f, 0.05f).SetLoops(1, LoopType.Yoyo).OnComplete(() =>
            {

                transform.DOLocalMoveY(transform.localPosition.y - 0.5f, 0.05f).SetLoops(1, LoopType.Yoyo).OnComplete(() =>
                {
                    transform.DOLocalMoveY(transform.localPosition.y + 0.3f, 0.05f).SetLoops(2, LoopType.Yoyo).OnComplete(() =>
                    {
                        transform.DOLocalMoveY(transform.localPosition.y - 0.2f, 0.05f).SetLoops(3, LoopType.Yoyo).OnComplete(() =>
                        {
                            isshack = false;
                        });
                    });

                });

            });
        }
    }
    public float getRefrencePosZ()
    {
        // A stored 0 counts as unset, so a reference at exactly Z 0 is taken again from the
        // target.
        if (refrencePlayerPosZ == 0f)
        {
            refrencePlayerPosZ = lookTarget.position.z;
        }
        // Dead zone: the reference moves only when the target is 2 or more away, and then stays 2
        // behind it. Example: reference 10 and target 13 give 11; a target at 11.5 then leaves it
        // at 11.
        if (Mathf.Abs(lookTarget.position.z - refrencePlayerPosZ) >= 2f)
        {
            refrencePlayerPosZ = lookTarget.position.z > refrencePlayerPosZ ? lookTarget.position.z - 2f : lookTarget.position.z + 2f;
        }
        return refrencePlayerPosZ;
    }
}
