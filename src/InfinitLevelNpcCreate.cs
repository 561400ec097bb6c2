/*
 * Spawns enemies for the endless mode. While the static active flag is set and the game is
 * running, Update creates a normal or special plane every interval seconds and tries to create a
 * boss every BossInterval seconds. Only one boss exists at a time: CreateBoss sets isInfinityBoss
 * and increments levelStep, and OnBossDestroyed clears the flag and counts the kill. The static
 * counters and flags are shared with other classes, for example score submission reads bossDestroy
 * and planeDestroy, and Start resets them for each run. levelStep also scales enemy health through
 * GetBloodScale and shortens the spawn interval while a boss attacks.
 */
using UnityEngine;

public class InfinitLevelNpcCreate : MonoBehaviour
{
    public float t;
    public GameObject[] NPCPlanes;
    public GameObject[] DUPlanes;
    public GameObject[] Boss;
    GameObject control;

    int curBossIndex = 4;

    static public int levelStep = 0;
    float bossTimer = 0;
    float interval = 8;
    float BossInterval = 10;

    float rollMsgTimer = 0;
    float rollMsgInterval = 50;

    void Start()
    {
        self = this;
        PlaneMaster.isInfinity = true;
        t = 0;
        control = GameObject.FindGameObjectWithTag("Control");
        interval = 5;

        

        // Every run starts from the first boss, whatever the field initializer says.
        curBossIndex = 0;
        levelStep = 0;
        bossDestroy = 0;
        planeDestroy = 0;
        isInfinityBoss = false;
        bossStartAttack=false;
        CreatePlane();
    }

    void InitObjectPool()
    {
    }

    void reset()
    {
    }

    public static float GetBloodScale()
    {
        if (PlaneMaster.isInfinity)
            return Mathf.Min(1, levelStep * 0.1f + 0.5f);
        return 1;
    }
    public static bool bossStartAttack = false;
    // Update is called once per frame
    void Update()
    {
        if (!active || Master.gameState != GameState.Running)
            return;

        if (t > interval)
        {
             CreatePlane();
            t = 0;
        }
        t += Time.deltaTime;


        bossTimer += Time.deltaTime;
        if (bossTimer > BossInterval)
        {
            CreateBoss();
            bossTimer = 0;
        }
        UpdateRollMsg();

        if (bossStartAttack)
        {
            // While a boss attacks, the interval is 7 minus levelStep, floored at 4. levelStep 2
            // gives 5; levelStep 3 or more gives 4.
            interval = 7 - levelStep;
            if (interval < 4)
                interval =4;
        }
        else
        {
            // Outside boss attacks, an interval above 8 snaps back to 5. Otherwise it shrinks by
            // 0.1 s per second until it reaches 4.
            if (interval > 8)
            {
                interval = 5;
            }
            else
            {
                if (interval > 4f)
                {
                    interval -= Time.deltaTime * 0.1f;
                }
            }
        }
    }

    void UpdateRollMsg()
    {
        rollMsgTimer += Time.deltaTime;
        if (rollMsgTimer > rollMsgInterval)
        {
            
            // If the UI is not in the run state, the timer keeps growing past the interval. The
            // message then shows on the first frame back in GameRun.
            if (UIManager.UIStated == UIState.GameRun)
            {
                GameRunPanel.self.ShowRollMsg();
                rollMsgTimer = 0;
            }
        }
    }


    void CreatePlane()
    {
        Vector3 pos = new Vector3(0,70,control.transform.position.z + 50);
        // Random.Range with integers excludes 100, so values 0 to 9 make roughly 10% of spawns use
        // DUPlanes once levelStep exceeds 1.
        if (levelStep > 1 && Random.Range(0,100) < 10)
            Instantiate(DUPlanes[Random.Range(0, DUPlanes.Length)], pos, Quaternion.identity);
        else
        {
            Instantiate(NPCPlanes[Random.Range(0, NPCPlanes.Length)], pos, Quaternion.identity);
        }


    }

    void CreateBoss()
    {
        if (!isInfinityBoss)
        {
            Vector3 pos = new Vector3(0, 0, control.transform.position.z + 200);
            Instantiate(Boss[curBossIndex], pos, Quaternion.identity);
            isInfinityBoss = true;
            // The boss index wraps to 0 after the last entry of Boss.
            curBossIndex = (curBossIndex + 1) % Boss.Length;
            levelStep++;
        }
    }

    public static bool active = false;
    public static int bossDestroy = 0;
    public static int planeDestroy = 0;
    public static bool isInfinityBoss = false;

    public static InfinitLevelNpcCreate self;

    public void OnBossDestroyed()
    {
        bossDestroy++;
        bossStartAttack = false;
        isInfinityBoss = false;
        GameRunPanel.self.ShowRollMsg();
    }
}
