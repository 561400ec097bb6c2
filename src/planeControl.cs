/*
 * Drives one enemy plane. On spawn it adds itself to the UI enemy count; then, on each Running
 * frame, it moves along one of the six timed routes handled for path, fires bullet bursts during
 * that route's middle phase and keeps a shadow object at a fixed offset. The ABOVE route runs on a
 * clock that waits until countTime sees the plane on screen, while the other routes run on
 * createTime from the first Running frame. ApplyDamage switches the plane to a dead state that
 * cancels its burst and tumbles it down. fire() and the two bullet coroutines share the isStart
 * flag so only one burst runs at a time.
 */
using UnityEngine;
using System.Collections;

public class planeControl : MonoBehaviour
{
    public PLANEPATH path;
    /// <summary>
    /// Hit points. The plane dies only once blood drops below zero, so 50 blood survives exactly 50
    /// damage and dies on the next hit.
    /// </summary>
    public int blood = 50;
    public int scores = 50;
    public GameObject exploed;
    public GameObject planebody;
    public GameObject article;
    /// <summary>
    /// Seconds on the route clock (time for ABOVE, createTime for the others) when the plane stops
    /// firing and starts to leave; it is destroyed 10 s later. BELOW ignores this value and uses
    /// fixed times.
    /// </summary>
    public float leaveTime = 30.0f;
    private bool dead = false;
    /// <summary>
    /// Clock for the ABOVE route only. It stays 0 until countTime sets it to 0.01, then grows by
    /// deltaTime each Running frame.
    /// </summary>
    private float time = 0.0f;
    private Transform _thisTransform;
    /// <summary>
    /// Copied once in Start from the Control object's ForwardSpeed, so later changes there are not
    /// picked up. The routes add it along world +Z as a constant drift.
    /// </summary>
    private float controlSpeed;
    /// <summary>
    /// Clock for every route except ABOVE. It counts from the first Running frame whether or not
    /// the plane is visible.
    /// </summary>
    private float createTime;
    private MaterialFlash _matFlash;
    private float lastSpeed;
    /// <summary>
    /// Falling speed of the wreck after death. It starts at 0 and grows on each dying frame: by a
    /// flat 0.2 per frame on ABOVE, RIGHT, RIGHT1 and BELOW, and by 2.2 or 5.2 per second on LEfT
    /// and LEfT1.
    /// </summary>
    private float G = 0.0f;
    private float _weaveCos;

    /// <summary>
    /// True while a burst coroutine runs. fire() checks it, and the coroutines and the death
    /// branches clear it.
    /// </summary>
    private bool isStart = false;

    public Transform[] firePoint;
    /// <summary>
    /// Volleys per burst. At its default of 0, a burst only waits and fires nothing.
    /// </summary>
    public int continuous;
    public float continuous_time = 1.5f;
    public float bullet_time = 0.5f;
    public GameObject bullet;

    private GameObject player;

    public GameObject plane_shadow;
    private float shadow_h = 30;
    /// <summary>
    /// Ray normalizes this direction, so the shadow sits about (0, -21.2, 21.2) from the plane for
    /// shadow_h 30.
    /// </summary>
    private Vector3 shadow_direction = new Vector3(0, -1, 1);


    void Start()
    {
        _thisTransform = transform;
        UIManager.AddEnemyCount();
        _matFlash = _thisTransform.GetComponent<MaterialFlash>();
        controlSpeed = GameObject.Find("Control").GetComponent<Control>().ForwardSpeed;
        // countTime is polled every 0.1 s, starting 1 s after spawn, until the plane first appears
        // on screen; only the ABOVE route depends on this.
        InvokeRepeating("countTime", 1.0f, 0.1f);
        time = 0;
    }

    /// <summary>
    /// Movement and the shadow advance only while the game is Running, so Ready and Pause leave the
    /// plane in place. The bullet coroutines are not gated by this switch.
    /// </summary>
    void Update()
    {
        switch (Master.gameState)
        {
            case GameState.Ready:
                break;
            case GameState.Running:
                thisUpdate();
                shadow();
                break;
            case GameState.Pause:
                break;
        }
    }

    /// <summary>
    /// Advances the plane one frame along the route chosen by path. Each route is a timeline on its
    /// own clock, with a live branch that flies, fires and finally leaves, and a dead branch that
    /// cancels the burst and sends the wreck down. The dead branches never call Destroy.
    /// </summary>
    private void thisUpdate()
    {
        switch (path)
        {
            case PLANEPATH.ABOVE:
                if (!dead)
                {
                    // Holds the plane completely still, with no forward drift either, until
                    // countTime finds it on screen.
                    if (time == 0)
                    {
                        return;
                    }

                    time += Time.deltaTime;
                    // The forward drift at controlSpeed starts only 4 s after the plane appears
                    // and stops at leaveTime.
                    if (time > 4 && time < leaveTime)
                    {
                        _thisTransform.position += Vector3.forward * controlSpeed * Time.deltaTime;
                    }

                    // time is at least 0.01 here, so only leaveTime decides between the live weave
                    // and the exit in the else branch.
                    if (time > 0 && time < leaveTime)
                    {
                        // Sideways weave with a period of 3π ≈ 9.4 s; the same cosine drives both
                        // the bank angle and the exit speed saved in lastSpeed.
                        _weaveCos = Mathf.Cos(time / 1.5f);
                        _thisTransform.Translate(new Vector3(-6 * _weaveCos, 0.0f, 0.0f) * Time.deltaTime, Space.World);
                        // The target faces yaw 180 and banks up to ±25° in step with the weave;
                        // lerping by deltaTime makes the bank trail the target instead of snapping
                        // to it.
                        _thisTransform.rotation = Quaternion.Lerp(_thisTransform.rotation, Quaternion.identity * Quaternion.Euler(0, 180.0f, 0.0f) * Quaternion.Euler(0.0f, 0.0f, -25.0f * _weaveCos), Time.deltaTime);
                        // lastSpeed is the last weave speed, reused as the sideways exit velocity
                        // after leaveTime and as the drift while falling after death.
                        lastSpeed = -10.0f * _weaveCos;
                        // Called on every weave frame; fire() starts a burst only when none is
                        // running.
                        fire();
                    }
                    else
                    {
                        // The exit slides sideways at the last weave speed with no forward drift.
                        // For example, leaving at cos = -0.5 gives lastSpeed = 5 units/s.
                        _thisTransform.Translate(new Vector3(lastSpeed, 0.0f, 0.0f) * Time.deltaTime, Space.World);
                        // destroy
                        if (time > leaveTime+ 10.0f)
                        {
                            Destroy(gameObject);
                        }
                    }
                }
                else
                {
                    if (isStart == true)
                    {
                        // Cancels the running burst once, so a dead plane stops shooting; the dead
                        // branch never calls fire() again.
                        StopCoroutine("bullet_above");
                        isStart = false;
                    }
                    _thisTransform.position += Vector3.forward * controlSpeed * Time.deltaTime;
                    // G is raised by 0.2 before it is used, so the fall speed grows per frame
                    // rather than per second: after 30 dying frames the plane sinks at 6 units/s.
                    _thisTransform.Translate(new Vector3(lastSpeed, -(G += 0.2f), 0.0f) * Time.deltaTime, Space.World);
                    _thisTransform.Rotate(new Vector3(0, Time.deltaTime * 45, 0), Space.World);
                }
                break;
            // Enters from the left, hovers while firing, then leaves turning away; the
            // controlSpeed drift applies throughout the live phase.
            case PLANEPATH.LEfT:
                createTime += Time.deltaTime;
                if (!dead)
                {
                    _thisTransform.position += Vector3.forward * controlSpeed * Time.deltaTime;
                    // Entry leg: for 2 s the plane adds (17, 0, 10) units/s to the drift, which
                    // takes it about 34 units along +X and 20 along +Z.
                    if (createTime >= 0 && createTime < 2)
                    {
                        _thisTransform.position += new Vector3(17, 0, 10) * Time.deltaTime;
                    }
                    // From 2 s to 5 s the entry velocity shrinks linearly to zero. At 3.5 s the
                    // factor is 1 - 1.5/3 = 0.5, giving (8.5, 0, 5). Meanwhile the rotation eases
                    // back to level.
                    if (createTime >= 2 && createTime < 5)
                    {
                        _thisTransform.position += new Vector3(17 * (1 - (createTime - 2) / 3), 0, 10 * (1 - ((createTime - 2) / 3))) * Time.deltaTime;
                        _thisTransform.rotation = Quaternion.Lerp(_thisTransform.rotation, Quaternion.Euler(0, 0, 0), Time.deltaTime * 0.5f);
                    }
                    // Hold phase: only the bank rocks, by ±20° with a period of 2π/1.5 ≈ 4.2 s,
                    // while the plane fires; there is no sideways motion on this route.
                    if (createTime >= 5 && createTime < leaveTime)
                    {
                        _thisTransform.rotation = Quaternion.Lerp(_thisTransform.rotation, Quaternion.identity * Quaternion.Euler(0, 0, -20.0f * Mathf.Cos((createTime - 5) * 1.5f)), Time.deltaTime);
                        fire();
                    }
                    // Exit: after leaveTime the plane flies along its own nose at 20 units/s on
                    // top of the drift, turning toward yaw -45 and roll 30, and is destroyed 10 s
                    // later.
                    if (createTime >= leaveTime)
                    {
                        if (createTime < leaveTime)
                        {
                            _thisTransform.Translate(_thisTransform.forward * 20 * ((createTime - leaveTime) / 0.5f) * Time.deltaTime, Space.World);
                        }
                        else
                        {
                            _thisTransform.Translate(_thisTransform.forward * 20 * Time.deltaTime, Space.World);
                        }
                        _thisTransform.rotation = Quaternion.Lerp(_thisTransform.rotation, Quaternion.Euler(0, -45, 30), Time.deltaTime * 0.5f);
                        // destroy
                        if (createTime > leaveTime + 10.0f)
                        {
                            Destroy(gameObject);
                        }
                    }
                }
                else
                {
                    if (isStart == true)
                    {
                        StopCoroutine("bullet_above");
                        isStart = false;
                    }
                    // Unlike ABOVE, the wreck keeps flying along its nose at controlSpeed + G
                    // while G grows by 2.2 per second. Two seconds into the fall it moves 4.4
                    // units/s faster and sinks at 4.4 units/s.
                    _thisTransform.position += _thisTransform.forward * (controlSpeed + G) * Time.deltaTime;
                    // This route never assigns lastSpeed, so the sideways term is whatever another
                    // route left there, or 0 by default.
                    _thisTransform.Translate(new Vector3(lastSpeed, -(G += 2.2f * Time.deltaTime), 0.0f) * Time.deltaTime, Space.World);
                    _thisTransform.Rotate(new Vector3(0, Time.deltaTime * 15, 0), Space.World);
                }
                break;
            // Same entry and exit as LEfT, but the hold phase adds a sideways weave and the wreck
            // falls faster.
            case PLANEPATH.LEfT1:
                createTime += Time.deltaTime;
                if (!dead)
                {
                    _thisTransform.position += Vector3.forward * controlSpeed * Time.deltaTime;
                    if (createTime >= 0 && createTime < 2)
                    {
                        _thisTransform.position += new Vector3(17, 0, 10) * Time.deltaTime;
                    }
                    if (createTime >= 2 && createTime < 5)
                    {
                        _thisTransform.position += new Vector3(17 * (1 - (createTime - 2) / 3), 0, 10 * (1 - ((createTime - 2) / 3))) * Time.deltaTime;
                        _thisTransform.rotation = Quaternion.Lerp(_thisTransform.rotation, Quaternion.Euler(0, 0, 0), Time.deltaTime * 0.5f);
                    }
                    if (createTime >= 5 && createTime < leaveTime)
                    {
                        // Sideways weave of 4·cos((t-5)/1.5) units/s, with the same 3π ≈ 9.4 s
                        // period as ABOVE; the bank follows the same cosine up to ±25°.
                        _weaveCos = Mathf.Cos((createTime - 5) / 1.5f);
                        _thisTransform.Translate(new Vector3(4 * _weaveCos, 0.0f, 0.0f) * Time.deltaTime, Space.World);
                        _thisTransform.rotation = Quaternion.Lerp(_thisTransform.rotation, Quaternion.identity * Quaternion.Euler(0.0f, 0.0f, -25.0f * _weaveCos), Time.deltaTime);
                        fire();
                    }
                    if (createTime >= leaveTime)
                    {
                        if (createTime < leaveTime)
                        {
                            _thisTransform.Translate(_thisTransform.forward * 20 * ((createTime - leaveTime) / 0.5f) * Time.deltaTime, Space.World);
                        }
                        else
                        {
                            _thisTransform.Translate(_thisTransform.forward * 20 * Time.deltaTime, Space.World);
                        }
                        _thisTransform.rotation = Quaternion.Lerp(_thisTransform.rotation, Quaternion.Euler(0, -45, 30), Time.deltaTime * 0.5f);
                        // destroy
                        if (createTime > leaveTime + 10.0f)
                        {
                            Destroy(gameObject);
                        }
                    }
                }
                else
                {
                    if (isStart == true)
                    {
                        StopCoroutine("bullet_above");
                        isStart = false;
                    }
                    _thisTransform.position += _thisTransform.forward * (controlSpeed + G) * Time.deltaTime;
                    // G grows by 5.2 per second here, more than twice LEfT's rate, so after 2 s
                    // the wreck sinks at about 10.4 units/s.
                    _thisTransform.Translate(new Vector3(lastSpeed, -(G += 5.2f * Time.deltaTime), 0.0f) * Time.deltaTime, Space.World);
                    _thisTransform.Rotate(new Vector3(0, Time.deltaTime * 15, 0), Space.World);
                }
                break;
            // Mirror of LEfT: the entry heads toward -X, the bank sign flips, and the exit turns
            // toward yaw 45 and roll -30.
            case PLANEPATH.RIGHT:
                createTime += Time.deltaTime;
                if (!dead)
                {
                    _thisTransform.position += Vector3.forward * controlSpeed * Time.deltaTime;
                    if (createTime >= 0 && createTime < 2)
                    {
                        _thisTransform.position += new Vector3(-17, 0, 10) * Time.deltaTime;
                    }
                    if (createTime >= 2 && createTime < 5)
                    {
                        _thisTransform.position += new Vector3(-17 * (1 - (createTime - 2) / 3), 0, 10 * (1 - ((createTime - 2) / 3))) * Time.deltaTime;
                        _thisTransform.rotation = Quaternion.Lerp(_thisTransform.rotation, Quaternion.Euler(0, 0, 0), Time.deltaTime * 0.5f);
                    }
                    if (createTime >= 5 && createTime < leaveTime)
                    {
                        _thisTransform.rotation = Quaternion.Lerp(_thisTransform.rotation, Quaternion.identity * Quaternion.Euler(0.0f, 0.0f, 20.0f * Mathf.Cos((createTime - 5) * 1.5f)), Time.deltaTime);
                        fire();
                    }
                    if (createTime >= leaveTime)
                    {
                        if (createTime < leaveTime)
                        {
                            _thisTransform.Translate(_thisTransform.forward * 20 * ((createTime - leaveTime) / 0.5f) * Time.deltaTime, Space.World);
                        }
                        else
                        {
                            _thisTransform.Translate(_thisTransform.forward * 20 * Time.deltaTime, Space.World);
                        }
                        _thisTransform.rotation = Quaternion.Lerp(_thisTransform.rotation, Quaternion.Euler(0, 45, -30), Time.deltaTime * 0.5f);
                        // destroy
                        if (createTime > leaveTime + 10.0f)
                        {
                            Destroy(gameObject);
                        }
                    }
                }
                else
                {
                    if (isStart == true)
                    {
                        StopCoroutine("bullet_above");
                        isStart = false;
                    }
                    _thisTransform.position += Vector3.forward * controlSpeed * Time.deltaTime;
                    // The death fall uses the same per-frame G as ABOVE but yaws the opposite way,
                    // at -45°/s.
                    _thisTransform.Translate(new Vector3(lastSpeed, -(G += 0.2f), 0.0f) * Time.deltaTime, Space.World);
                    _thisTransform.Rotate(new Vector3(0, -Time.deltaTime * 45, 0), Space.World);
                }
                break;
            // Mirror of LEfT1: sideways weave of -4·cos, bank of +25·cos, and a death fall like
            // RIGHT's.
            case PLANEPATH.RIGHT1:
                createTime += Time.deltaTime;
                if (!dead)
                {
                    _thisTransform.position += Vector3.forward * controlSpeed * Time.deltaTime;
                    if (createTime >= 0 && createTime < 2)
                    {
                        _thisTransform.position += new Vector3(-17, 0, 10) * Time.deltaTime;
                    }
                    if (createTime >= 2 && createTime < 5)
                    {
                        _thisTransform.position += new Vector3(-17 * (1 - (createTime - 2) / 3), 0, 10 * (1 - ((createTime - 2) / 3))) * Time.deltaTime;
                        _thisTransform.rotation = Quaternion.Lerp(_thisTransform.rotation, Quaternion.Euler(0, 0, 0), Time.deltaTime * 0.5f);
                    }
                    if (createTime >= 5 && createTime < leaveTime)
                    {
                        _weaveCos = Mathf.Cos((createTime - 5) / 1.5f);
                        _thisTransform.Translate(new Vector3(-4 * _weaveCos, 0.0f, 0.0f) * Time.deltaTime, Space.World);
                        _thisTransform.rotation = Quaternion.Lerp(_thisTransform.rotation, Quaternion.identity * Quaternion.Euler(0.0f, 0.0f, 25.0f * _weaveCos), Time.deltaTime);
                        fire();
                    }
                    if (createTime >= leaveTime)
                    {
                        if (createTime < leaveTime)
                        {
                            _thisTransform.Translate(_thisTransform.forward * 20 * ((createTime - leaveTime) / 0.5f) * Time.deltaTime, Space.World);
                        }
                        else
                        {
                            _thisTransform.Translate(_thisTransform.forward * 20 * Time.deltaTime, Space.World);
                        }
                        _thisTransform.rotation = Quaternion.Lerp(_thisTransform.rotation, Quaternion.Euler(0, 45, -30), Time.deltaTime * 0.5f);
                        // destroy
                        if (createTime > leaveTime + 10.0f)
                        {
                            Destroy(gameObject);
                        }
                    }
                }
                else
                {
                    if (isStart == true)
                    {
                        StopCoroutine("bullet_above");
                        isStart = false;
                    }
                    _thisTransform.position += Vector3.forward * controlSpeed * Time.deltaTime;
                    _thisTransform.Translate(new Vector3(lastSpeed, -(G += 0.2f), 0.0f) * Time.deltaTime, Space.World);
                    _thisTransform.Rotate(new Vector3(0, -Time.deltaTime * 45, 0), Space.World);
                }
                break;
            // Fixed 13 s timeline that ignores leaveTime: climb, roll and pitch over, fire while
            // slowing, then speed away and be destroyed.
            case PLANEPATH.BELOW:
                createTime += Time.deltaTime;
                if (!dead)
                {
                    _thisTransform.position += Vector3.forward * controlSpeed * Time.deltaTime;
                    // For the first 3 s both Translate calls use the default Space.Self, so the
                    // world forward vector in the first call is applied as a local offset; the
                    // second moves along local Z at 15 units/s.
                    if (createTime < 3)
                    {
                        _thisTransform.Translate(_thisTransform.forward.normalized * Time.deltaTime * 10f);
                        _thisTransform.Translate(new Vector3(0, 0, 15) * Time.deltaTime);
                    }
                    // From 3 s to 5 s the plane rolls 90°/s around its own forward and pitches
                    // -105°/s around world X (about 180° and 210° in total) while moving along its
                    // nose at 10 units/s.
                    if (createTime >= 3 && createTime < 5)
                    {

                        _thisTransform.Rotate(_thisTransform.forward, 90 * Time.deltaTime, Space.World);
                        _thisTransform.Rotate(Vector3.right, -105 * Time.deltaTime, Space.World);
                        _thisTransform.Translate(_thisTransform.forward.normalized * Time.deltaTime * 10, Space.World);
                        lastSpeed = 10;
                    }
                    if (createTime >= 5 && createTime < 7)
                    {
                        // Speed factor (7.4 - createTime) / 2 falls from 1.2 at 5 s to 0.2 at 7 s;
                        // lastSpeed keeps it for the death tumble.
                        _thisTransform.Translate(_thisTransform.forward.normalized * Time.deltaTime * 10 * ((2 - createTime + 5 + 0.4f) / 2), Space.World);
                        lastSpeed = 10 * ((2 - createTime + 5 + 0.4f) / 2);
                        fire();
                    }
                    // From 7 s to 8 s the speed ramps from 5 to 55 units/s, as 50 × (createTime -
                    // 7 + 0.1); it then holds at 50 until 13 s, and lastSpeed tracks it for the
                    // death tumble.
                    if (createTime >= 7 && createTime < 8)
                    {
                        _thisTransform.Translate(_thisTransform.forward.normalized * Time.deltaTime * 50 * (createTime - 7 + 0.1f), Space.World);
                        lastSpeed = 50 * (createTime - 7 + 0.1f);
                    }
                    if (createTime >= 8 && createTime < 13)
                    {
                        _thisTransform.Translate(_thisTransform.forward.normalized * Time.deltaTime * 50, Space.World);
                        lastSpeed = 50;
                    }
                    // Removed after 13 s wherever it is.
                    if (createTime > 13)
                    {
                        Destroy(gameObject);
                    }
                }
                else
                {
                    if (isStart == true)
                    {
                        // This route fires with bullet_below, so that is the coroutine cancelled
                        // on death.
                        StopCoroutine("bullet_below");
                        isStart = false;
                    }
                    _thisTransform.position += Vector3.forward * controlSpeed * Time.deltaTime;
                    // The wreck spins at -90°/s around its own Z axis while it keeps drifting with
                    // controlSpeed.
                    _thisTransform.Rotate(new Vector3(0, 0, -Time.deltaTime * 90), Space.Self);
                    // lastSpeed here is the speed at death; it grows by 0.2 every frame as the wreck
                    // spins and drops.
                    _thisTransform.Translate(_thisTransform.forward.normalized * Time.deltaTime * (lastSpeed += 0.2f), Space.World);
                    _thisTransform.Translate(new Vector3(0.0f, -(G += 0.2f), 0.0f) * Time.deltaTime, Space.World);
                }
                break;
        }
    }

    /// <summary>
    /// Keeps running until the plane's screen point lies within the screen width and between y = 0
    /// and 75 pixels below the top edge. It then stops polling and sets time to 0.01, the non-zero
    /// value that releases the ABOVE route.
    /// </summary>
    private void countTime()
    {
        Vector3 screenPoint = Camera.mainCamera.WorldToScreenPoint(_thisTransform.position);
        if (screenPoint.x > 0 && screenPoint.x < Screen.width && screenPoint.y > 0 && screenPoint.y < Screen.height - 75)
        {
            CancelInvoke("countTime");
            time = 0.01f;
        }
    }

    /// <summary>
    /// Once the plane is dead, further hits are ignored. A lethal hit marks it dead, retags it
    /// "Dead", adds its scores and the destroy count, spawns the optional exploed and article
    /// prefabs, greys the first body material and stops MaterialFlash's FlashChange; a non-lethal
    /// hit only flashes.
    /// </summary>
    void ApplyDamage(int damage)
    {
        if (dead)
        {
            return;
        }

        blood -= damage;
        if (blood < 0)
        {
            dead = true;
            tag = "Dead";
            PlaneMaster.AddScores(scores);
            UIManager.AddDestroyCount();

            if (exploed)
            {
                Instantiate(exploed, _thisTransform.position, Quaternion.identity);
            }
            if (article)
            {
                // The article appears at the plane's x and z but always at height 70.
                Instantiate(article, new Vector3(_thisTransform.position.x, 70, _thisTransform.position.z), Quaternion.identity);
            }
            planebody.renderer.materials[0].SetColor("_Color", new Color(0.2f, 0.2f, 0.2f, 1.0f));
            if (_matFlash != null)
                _matFlash.StopCoroutine("FlashChange");
        }
        else
        {
            if (_matFlash != null)
            {
                _matFlash.Flash();
            }
        }
    }

    /// <summary>
    /// Starts one burst coroutine by name unless one is already running; starting by name is what
    /// lets the StopCoroutine calls elsewhere cancel it. BELOW uses bullet_below and every other
    /// route uses bullet_above. The coroutines clear isStart when they finish, so while a route's
    /// firing phase keeps calling this, bursts repeat back to back.
    /// </summary>
    private void fire()
    {
        switch (path)
        {
            case PLANEPATH.ABOVE:
                if (isStart == false)
                {
                    StartCoroutine("bullet_above");
                    isStart = true;
                }
                break;
            case PLANEPATH.LEfT:
                if (isStart == false)
                {
                    StartCoroutine("bullet_above");
                    isStart = true;
                }
                break;
            case PLANEPATH.LEfT1:
                if (isStart == false)
                {
                    StartCoroutine("bullet_above");
                    isStart = true;
                }
                break;
            case PLANEPATH.RIGHT:
                if (isStart == false)
                {
                    StartCoroutine("bullet_above");
                    isStart = true;
                }
                break;
            case PLANEPATH.RIGHT1:
                if (isStart == false)
                {
                    StartCoroutine("bullet_above");
                    isStart = true;
                }
                break;
            case PLANEPATH.BELOW:
                if (isStart == false)
                {
                    StartCoroutine("bullet_below");
                    isStart = true;
                }
                break;
        }
    }

    /// <summary>
    /// One burst: it waits continuous_time, then fires continuous volleys bullet_time apart. With
    /// continuous 3 and the defaults 1.5 and 0.5, volleys fire 2.0, 2.5 and 3.0 s after the start,
    /// and the next cycle's first volley comes about 2 s after that.
    /// </summary>
    public IEnumerator bullet_above()
    {
        yield return new WaitForSeconds(continuous_time);
        for (int i = 0; i < continuous; i++)
        {
            yield return new WaitForSeconds(bullet_time);
            for (int j = 0; j < firePoint.Length; j++)
            {
                // The Player lookup is cached in player and retried only while it is null.
                if (player == null)
                {
                    player = GameObject.FindWithTag("Player");
                }
                if (player == null)
                {
                    // Each fire point is moved in world space to the player's height, or to the
                    // plane's own height when there is no player, so shots leave level with the
                    // player.
                    firePoint[j].position = new Vector3(firePoint[j].position.x, _thisTransform.position.y, firePoint[j].position.z);
                }
                else
                {
                    firePoint[j].position = new Vector3(firePoint[j].position.x, player.transform.position.y, firePoint[j].position.z);
                }
                if (bullet)
                {
                    // Three shots per fire point, at yaw 165, 180 and 195: a fan of ±15° around
                    // world -Z.
                    Instantiate(bullet, firePoint[j].position, Quaternion.identity*Quaternion.Euler(0.0f,180.0f,0.0f));
                    Instantiate(bullet, firePoint[j].position, Quaternion.identity * Quaternion.Euler(0.0f, 165.0f, 0.0f));
                    Instantiate(bullet, firePoint[j].position, Quaternion.identity * Quaternion.Euler(0.0f, 195.0f, 0.0f));
                }
            }
        }
        StopCoroutine("bullet_above");
        // Clearing isStart lets the next fire() call begin a new burst.
        isStart = false;
    }
    /// <summary>
    /// Fires first and rests afterwards: continuous volleys bullet_time apart, one shot per point
    /// at yaw 180, then continuous_time of cooldown before isStart is cleared.
    /// </summary>
    public IEnumerator bullet_below()
    {
        for (int i = 0; i < continuous; i++)
        {
            yield return new WaitForSeconds(bullet_time);
            for (int j = 0; j < firePoint.Length; j++)
            {
                if (player == null)
                {
                    player = GameObject.FindWithTag("Player");
                }
                if (player == null)
                {
                    firePoint[j].position = new Vector3(firePoint[j].position.x, _thisTransform.position.y, firePoint[j].position.z);
                }
                else
                {
                    firePoint[j].position = new Vector3(firePoint[j].position.x, player.transform.position.y, firePoint[j].position.z);
                }
                Instantiate(bullet, firePoint[j].position, Quaternion.identity*Quaternion.Euler(0.0f,180.0f,0.0f));
            }
        }
        yield return new WaitForSeconds(continuous_time);
        StopCoroutine("bullet_above");
        isStart = false;
    }

    /// <summary>
    /// Runs each Running frame after movement. It places plane_shadow shadow_h units from the plane
    /// along the normalized shadow_direction and copies the plane's rotation, so the shadow keeps a
    /// fixed world offset below and ahead.
    /// </summary>
    private void shadow()
    {
        Ray ray = new Ray(_thisTransform.position,shadow_direction);
        plane_shadow.transform.position = ray.GetPoint(shadow_h);
        plane_shadow.transform.rotation = _thisTransform.rotation;
    }
}
