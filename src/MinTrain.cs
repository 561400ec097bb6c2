/*
 * Drives an enemy train forward through a small state machine, switching its two attack points on
 * and off and paying out score and pickups once both are destroyed. Start counts the enemy, caches
 * the Attack components, and polls CheckPos every second until the train reaches the upper half of
 * the screen, which slows it and enters Shoot1. Update does nothing unless the game is running.
 * The single _execute flag lets each state's entry block run once, and the transitions made in
 * Update clear it.
 */
using UnityEngine;

public class MinTrain : MonoBehaviour
{
    /// <summary>
    /// Move is the starting state and has no case in the switch, so it only drives the train
    /// forward until CheckPos or the z limit changes the state.
    /// </summary>
    private enum Train
    {
        Static,
        Move,
        Shoot1,
        Dead,
    }

    public Transform[] cubeCollision;

    public Transform[] awardPrefab;

    private Attack[] _attackScript;
    private Transform _thisTransform;

    public int scores = 30;

    private float currentSpeed = 20f;
    private float maxSpeed = 20f;
    private Train train = Train.Move;

    /// <summary>
    /// False means the current state's one-time entry work has not run yet.
    /// </summary>
    private bool[] _execute = new bool[1];

    private void Start()
    {
        _thisTransform = transform;

        UIManager.AddEnemyCount();    // 敌机出现数量

        _attackScript = new Attack[cubeCollision.Length];
        for (int i = 0; i < cubeCollision.Length; ++i)
        {
            _attackScript[i] = cubeCollision[i].GetComponent<Attack>();
        }

        // Starts polling immediately, once per second, until CheckPos cancels itself.
        InvokeRepeating("CheckPos", 0, 1);
    }

    private void CheckPos()
    {
        // Screen y grows upward, so this fires once the train projects at or above mid-screen
        // height.
        if (Camera.main.WorldToScreenPoint(_thisTransform.position).y >= Screen.height * 0.5f)
        {
            CancelInvoke("CheckPos");

            maxSpeed = 3;
            train = Train.Shoot1;
        }
    }

    private void Update()
    {
        // 玩家没有开始游戏，不执行
        if (Master.gameState != GameState.Running)
        {
            return;
        }

        if (train != Train.Static)
        {
            // With a factor of deltaTime*0.5 at 60 fps, each frame closes about 0.8% of the gap,
            // e.g. 20 easing toward 3 drops to about 19.86 after one frame.
            currentSpeed = Mathf.Lerp(currentSpeed, maxSpeed, Time.deltaTime*0.5f);
            _thisTransform.Translate(Vector3.forward*currentSpeed*Time.deltaTime);

            // Past this z the train stops from any moving state, Dead included, and its attack
            // points are shut off.
            if (_thisTransform.position.z > 706)
            {
                train = Train.Static;
                _execute[0] = false;
            }
        }

        switch (train)
        {
            case Train.Static:
                if (!_execute[0])
                {
                    _execute[0] = true;

                    _attackScript[0].enabled = false;
                    _attackScript[1].enabled = false;

                    cubeCollision[0].tag = "Dead";
                    cubeCollision[1].tag = "Dead";
                }

                break;

            case Train.Shoot1:
                if (!_execute[0])
                {
                    _execute[0] = true;

                    // 火车可以攻击
                    _attackScript[0].enabled = true;
                    _attackScript[1].enabled = true;

                    cubeCollision[0].tag = "Enemy";
                    cubeCollision[1].tag = "Enemy";
                }

                // The train counts as destroyed only when both attack points carry the Dead tag.
                if (cubeCollision[0].tag == "Dead" && cubeCollision[1].tag == "Dead")
                {
                    _attackScript[0].enabled = false;
                    _attackScript[1].enabled = false;

                    _execute[0] = false;
                    train = Train.Dead;
                }

                break;

            case Train.Dead:
                if (!_execute[0])
                {
                    _execute[0] = true;

                    PlaneMaster.AddScores(scores);

                    UIManager.AddDestroyCount();    // 敌机被摧毁数量

                    // 开始计算从摧毁的目标那里拿红利
                    Vector3 spawnPos = Attack.CountTarget(_thisTransform.position, true);
                    for (int i = 0; i < awardPrefab.Length; ++i)
                    {
                        // Each award prefab spawns once, offset up to 2 units in x and z and
                        // keeping its own rotation.
                        Instantiate(awardPrefab[i], spawnPos + new Vector3(Random.Range(-2f, 2f), 0, Random.Range(-2f, 2f)),
                            awardPrefab[i].rotation);
                    }
                }

                // Set every frame in Dead, so the wreck speeds up toward 50 until the z limit
                // switches it to Static.
                maxSpeed = 50;
                break;
        }
    }
}
