/*
 * Drives one enemy aircraft through its life. Start registers it, scales its health and may launch
 * the firing coroutine. Update does work only while Master.gameState is Running: it advances
 * _creatTime, moves the plane along the scripted path chosen by _path, and keeps its shadow under
 * it. ApplyDamage lowers blood; on the killing hit it clears _alive, awards score, spawns effects
 * and drops, then either destroys the plane at once or leaves it to PlaneMotion's falling branch.
 * rotate1-3 (zeroed in Start) and speed1-3 are per-plane scratch values that each path case uses
 * in its own way.
 */
using UnityEngine;
using System.Collections;

public class NPCPlaneMotion : MonoBehaviour
{
	/// <summary>
	/// Prefab cloned by fire. When it is unset, fire still waits between shots but spawns nothing.
	/// </summary>
	public GameObject Bullet;
	/// <summary>
	/// Only positions are read. Single-point mode (IsMiddle) uses index 0. Twin mode takes x from
	/// indices 1 and 2 and z from index 0, so twin planes need at least three entries.
	/// </summary>
	public Transform[] FirePoint;

	/// <summary>
	/// Spawned at the plane's position on the killing hit whenever assigned, whether the plane is
	/// removed at once or left to fall.
	/// </summary>
	public GameObject Explode;
	/// <summary>
	/// Extra effect spawned only on the roughly 60% branch where the plane is removed immediately,
	/// and only when QualitySetting.GameQuality is above 1.
	/// </summary>
	public GameObject Effect;

	// 飞机爆炸音效
	public GameObject explodeSoundEffect;

	/// <summary>
	/// Selects the case in PlaneMotion. A value with no matching case leaves the plane motionless,
	/// though its shadow is still placed each frame.
	/// </summary>
	public PATH _path;

	/// <summary>
	/// Prefab dropped on death outside infinity mode. When it is null, GenerateProp spawns nothing,
	/// not even the award.
	/// </summary>
	public GameObject Article;

	/// <summary>
	/// Hit points as set in the inspector. Start multiplies them by Master.facilityValue and
	/// truncates, so 5 × 1.5 = 7.5 becomes 7.
	/// </summary>
	public int blood = 5;
	/// <summary>
	/// Passed to PlaneMaster.AddScores once, on the killing hit.
	/// </summary>
	public int score = 10;

	/// <summary>
	/// When true, the fire coroutine is started, from Start or from Update if the flag is set after
	/// Start.
	/// </summary>
	public bool IsBullet;
	/// <summary>
	/// Picks single-point firing from FirePoint 0 (true) or twin-point firing from FirePoint 1 and
	/// 2 (false).
	/// </summary>
	public bool IsMiddle;
	/// <summary>
	/// When true, each bullet is turned with LookAt toward the player. Otherwise bullets fly level
	/// along the plane's heading.
	/// </summary>
	public bool IsPlayer;
	/// <summary>
	/// Shots per burst. A count of zero or less fires nothing, and the coroutine simply ends.
	/// </summary>
	public int BulletCount;
	/// <summary>
	/// Seconds waited after each shot, including the last one.
	/// </summary>
	public float BulletTime;

	/// <summary>
	/// When true at Start, the plane is left out of UIManager.AddEnemyCount. Whenever it is true in
	/// a Running frame, Update destroys the plane after that frame's motion.
	/// </summary>
	public bool isDestroy;

	/// <summary>
	/// Its renderer's first material is darkened on death, so it must be assigned with a renderer
	/// for the killing hit to complete.
	/// </summary>
	public GameObject body;

	/// <summary>
	/// Seconds of Running time since Start. Every path timetable and self-destroy limit reads it,
	/// and it does not advance in any other game state.
	/// </summary>
	private float _creatTime;
	private Transform _thisTransform;
	/// <summary>
	/// Optional MaterialFlash on the same object. Every use is null-checked.
	/// </summary>
	private MaterialFlash flash;
	/// <summary>
	/// Set once fire has been started, so neither Start nor Update starts it twice. Nothing here
	/// clears it.
	/// </summary>
	private bool _isStrat;
	/// <summary>
	/// Cleared on the killing hit. It gates ApplyDamage so the death work runs once, and it
	/// switches every PlaneMotion case to its falling branch.
	/// </summary>
	private bool _alive = true;

	/// <summary>
	/// Downward speed while falling. It grows per frame, not per second, by 1 or 0.3 until it
	/// reaches 10.
	/// </summary>
	private float _fallSpeed;

	/// <summary>
	/// Depending on the path case, these hold a roll or yaw rate in degrees per second, a forward
	/// speed, or a one-shot initialisation flag.
	/// </summary>
	float rotate1;
	float rotate2;
	float rotate3;

	/// <summary>
	/// In DOWNWARD3 and DOWNWARD4, speed1 flags that speed2 has been initialised, and speed2 holds
	/// the current forward speed.
	/// </summary>
	float speed1;
	float speed2;
	float speed3;

	/// <summary>
	/// Bullet heading, rebuilt from the plane's yaw alone at the start of each burst.
	/// </summary>
	Quaternion fireRotation = new Quaternion ();

	/// <summary>
	/// Delay in seconds from starting fire to the first shot.
	/// </summary>
	public float startBulletTime;

	/// <summary>
	/// Moved by shadow every Running frame, so it must be assigned.
	/// </summary>
	public GameObject plane_shadow;

	/// <summary>
	/// Distance along shadow_direction at which the shadow is placed.
	/// </summary>
	float shadow_h = 30;

	/// <summary>
	/// Ray normalises this direction, so with shadow_h 30 the shadow sits about 21.2 units below
	/// and 21.2 units along world +z from the plane.
	/// </summary>
	Vector3 shadow_direction = new Vector3 (0, -1, 1);

	void Start ()
	{
		_creatTime = 0;
		_thisTransform = transform;
		
		// Planes flagged isDestroy are not counted, because Update removes them on their first
		// Running frame.
		if (!isDestroy) {
			
			UIManager.AddEnemyCount ();
			
		}
		flash = _thisTransform.GetComponent<MaterialFlash> ();
		rotate1 = rotate2 = rotate3 = 0;
		
		// The coroutine starts here even in Ready state. The matching check in Update covers
		// IsBullet becoming true after Start.
		if (IsBullet) {
			
			StartCoroutine ("fire");
			
			_isStrat = true;
			
		}
		// The truncating cast means a product below 1 gives 0 blood, and then the first hit of any
		// damage kills, since ApplyDamage tests <= 0.
		blood = (int)(Master.facilityValue * blood);
	}

	void Update ()
	{
		// Only Running does work. Ready, Pause, LevelOver and GameOver freeze motion, the shadow
		// and the path clock, but a fire coroutine already started is not gated by this switch.
		switch (Master.gameState) {
		
		case GameState.Ready:			
			break;

		case GameState.Running:
			
			// The clock advances before PlaneMotion so that the path windows see this frame's
			// time.
			_creatTime += Time.deltaTime;
			
			PlaneMotion ();
			
			shadow ();
			
			// Unity defers Destroy to the end of the frame, so the plane has already moved and had
			// its shadow placed once before it is removed.
			if (isDestroy) {
				
				Destroy (gameObject);
				
			}
			// Reached only when IsBullet was false at Start and set later, because Start sets
			// _isStrat whenever it starts fire.
			if (IsBullet && !_isStrat) {
				
				StartCoroutine ("fire");
				
				_isStrat = true;
				
			}
			
			break;

		case GameState.Pause:			
			break;
		
		case GameState.LevelOver:			
			break;

		case GameState.GameOver:			
			break;
		}
		
	}

	//NPC的扣血，销毁
	void ApplyDamage (int damage)
	{
		// After the first lethal hit _alive is false, so later hits do nothing: no second score,
		// count, drop or explosion.
		if (_alive) {
			
			blood -= damage;
			
			// With blood 7, damage 3 leaves 4 and only flashes the plane. A further 4 brings it to
			// 0, which counts as lethal because the test is <= 0.
			if (blood <= 0) {
				
				_alive = false;
				
				// The tag changes to "Dead" for the rest of the object's life. Nothing here
				// restores it.
				tag = "Dead";
				
				PlaneMaster.AddScores (score);
				
				UIManager.AddDestroyCount ();

				{
					Instantiate (explodeSoundEffect, _thisTransform.position, Quaternion.identity);
				}
				
				if (flash != null) {

					// Stops the coroutine started on MaterialFlash under the name "FlashChange"
					// before the material colour is set below.
					flash.StopCoroutine ("FlashChange");
				}

				// Sets "_Color" on the first material of body's renderer to dark grey: 0.15 in
				// each colour channel, fully opaque.
				body.renderer.materials [0].SetColor ("_Color", new Color (0.15f, 0.15f, 0.15f, 1));

				// Drops are spawned before the random removal below, so they appear whether or not
				// the plane falls.
				GenerateProp ();

				if (Explode) {
					
					Instantiate (Explode, _thisTransform.position, Quaternion.identity);
					
				}
				
				// Random.value lies in [0,1], so about 60% of kills remove the plane this frame.
				// In the other 40% it stays, and PlaneMotion's falling branch, which contains no
				// Destroy call, takes over.
				if (Random.value < 0.6f) {
					
					if (Effect && QualitySetting.GameQuality > 1) {
						
						Instantiate (Effect, _thisTransform.position, Quaternion.identity);
						
					}
					
					Destroy (gameObject);
					
				}
				
				// This string-based StopCoroutine matches the string-based StartCoroutine("fire").
				// It runs on both branches of the random roll.
				if (_isStrat) {
					
					StopCoroutine ("fire");
					
				}
				
			} else {

				// A non-lethal hit only produces the visual flash.
				if (flash != null) {

					flash.Flash ();
				}
			}
			
		}
		
	}

	void GenerateProp ()
	{
		// Every drop needs an Article prefab, an existing PlaneMaster.Player and a plane state
		// other than PlaneDead. Otherwise nothing spawns, including the award.
		if (Article && PlaneMaster.Player && (PlaneMaster.planeState != PlaneState.PlaneDead)) {
          
			if (!PlaneMaster.isInfinity) {
				
				// Offsets are (Random.value − 0.5) × 5, so within ±2.5 on x and z. For example, x
				// 10 with a roll of 0.9 gives 12. Height is fixed at 70 whatever the plane's
				// altitude.
				Instantiate (Article, new Vector3 (_thisTransform.position.x + (Random.value - 0.5f) * 5, 70, _thisTransform.position.z + (Random.value - 0.5f) * 5), Quaternion.identity);
				
			} else if (PlaneMaster.isInfinity && !InfinitLevelNpcCreate.bossStartAttack) {

				// In infinity mode, the score pickup and the planeDestroy count happen only before
				// the boss starts attacking. After that, only the award below is created.
				AwardMaster.self.CreateScore (_thisTransform.position);

				InfinitLevelNpcCreate.planeDestroy++;

				print ("InfinitLevelNpcCreate.planeDestroy:" + InfinitLevelNpcCreate.planeDestroy);
				
			}
			// Runs in both modes once the outer test passes.
			AwardMaster.self.CreateAward (_thisTransform.position);
		}
	}

	/// <summary>
	/// Each case has two branches. The alive branch (_alive true) flies a time-scheduled path and
	/// destroys the plane once _creatTime passes a limit. The falling branch sinks by _fallSpeed, spins
	/// about the plane's own forward axis, keeps moving forward and pitches down.
	/// </summary>
	private void PlaneMotion ()
	{
		// transform.forward is already a world vector, so Translate along it in Space.World moves
		// the plane along its current heading, and Rotate about it is a roll. Paired labels such
		// as DOWNWARD and DOWNWARD1 fly identically.
		switch (_path) {
		case PATH.DOWNWARD:
        case PATH.DOWNWARD1:
			if (_alive) {
				// Constant 7 units/s along the heading for the whole life.
				_thisTransform.Translate (_thisTransform.forward * 7 * Time.deltaTime, Space.World);
				
				if (_creatTime > 0 && _creatTime <= 9) {
					// rotate3 grows by 2 per frame, not per second: at 60 fps it reaches 90 after
					// 45 frames (0.75 s). The plane then rolls at a steady 90°/s until 9 s.
					if (rotate3 < 90) {

						rotate3 += 2;
					}
					_thisTransform.Rotate (_thisTransform.forward, Time.deltaTime * (-rotate3), Space.World);
				}
				
				// Self-destroy limit, compared against the same _creatTime clock as the windows
				// above.
				if (_creatTime > 10) {
					
					Destroy (gameObject);
					
				}

			} else {
				
				// _fallSpeed grows by 1 per frame here, so it reaches 10 after 10 frames and stays
				// there.
				if (_fallSpeed < 10) {
					
					_fallSpeed += 1f;
					
				}
				
				_thisTransform.Translate (-Vector3.up * _fallSpeed * Time.deltaTime, Space.World);
				
				// Rolls at 180°/s while sinking and drifting forward at 10 units/s.
				_thisTransform.Rotate (_thisTransform.forward, Time.deltaTime * 180, Space.World);
				
				_thisTransform.Translate (_thisTransform.forward * 10 * Time.deltaTime, Space.World);
				
				// The pitch axis is built from the current pitch and yaw with roll dropped, so the
				// fast roll above does not swing the axis the plane pitches about.
				_thisTransform.Rotate (Quaternion.Euler (_thisTransform.eulerAngles.x, _thisTransform.eulerAngles.y, 0) * -Vector3.right, Time.deltaTime * (-30), Space.World);
				
			}
		
			break;

		case PATH.HELICOPTER:

			if (_alive) {
				
				// Moves along world −Z at 7 units/s whatever the heading. This case has no time
				// limit in this method.
				_thisTransform.Translate (Vector3.forward * (-7) * Time.deltaTime, Space.World);
				
			} else {
				
				if (_fallSpeed < 10) {
					
					_fallSpeed += 1f;
					
				}
				
				_thisTransform.Translate (-Vector3.up * _fallSpeed * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (_thisTransform.forward, Time.deltaTime * 180, Space.World);
				
				_thisTransform.Translate (_thisTransform.forward * 10 * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (Quaternion.Euler (_thisTransform.eulerAngles.x, _thisTransform.eulerAngles.y, 0) * -Vector3.right, Time.deltaTime * (-30), Space.World);
				
			}
			
			break;

		case PATH.DOWNWARD2:
			
			if (_alive) {
				
				// DOWNWARD2 uses rotate1 as its forward speed: a fixed 10 units/s up to 1.5 s.
				if (_creatTime > 0 && _creatTime <= 1.5f) {
					
					_thisTransform.Translate (_thisTransform.forward * 10 * Time.deltaTime, Space.World);
					
					if (rotate1 != 10) {
						
						rotate1 = 10;
						
					}
					
				}
				
				if (_creatTime > 1.5f && _creatTime < 2) {
					
					// Starting from 10 and dropping 20 per second, it reaches 3 or less after
					// about 0.35 s, inside the 0.5 s window. That lower speed carries through the
					// 2–2.5 s cruise.
					if (rotate1 > 3) {
						
						rotate1 -= Time.deltaTime * 20;
						
					}
					
					_thisTransform.Translate (_thisTransform.forward * rotate1 * Time.deltaTime, Space.World);
					
				}
				
				if (_creatTime > 2 && _creatTime < 2.5f) {
					
					_thisTransform.Translate (_thisTransform.forward * rotate1 * Time.deltaTime, Space.World);
					
				}
				
				// Accelerates by 30 per second from about 3 to 30, taking roughly 0.9 s, then
				// holds. A frame landing exactly on 2 or 2.5 matches no window and does not move.
				if (_creatTime > 2.5f && _creatTime < 10) {
					
					if (rotate1 < 30) {
						
						rotate1 += Time.deltaTime * 30;
						
					}
					
					_thisTransform.Translate (_thisTransform.forward * rotate1 * Time.deltaTime, Space.World);
					
				}
				
				if (_creatTime > 10) {
					
					Destroy (gameObject);
					
				}
				
			} else {
				
				if (_fallSpeed < 10) {
					
					_fallSpeed += 1f;
					
				}
				
				_thisTransform.Translate (-Vector3.up * _fallSpeed * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (_thisTransform.forward, Time.deltaTime * 180, Space.World);
				
				_thisTransform.Translate (_thisTransform.forward * 10 * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (Quaternion.Euler (_thisTransform.eulerAngles.x, _thisTransform.eulerAngles.y, 0) * -Vector3.right, Time.deltaTime * (-30), Space.World);
				
			}
			
			break;

		case PATH.DOWNWARD3:
			
			if (_alive) {
				
				if (_creatTime > 0 && _creatTime <= 4) {
					
					// On the first frame speed1 and rotate1 are still 0, so speed2 is set to 7 and
					// the yaw rate rotate2 to 60. Both flags then stay at 1, which stops these
					// values being reset.
					if (speed1 != 1) {
						speed2 = 7;
						speed1 = 1;
					}
					
					if (rotate1 != 1) {
						
						rotate1 = 1;
						rotate2 = 60;
						
					}
					
					// The yaw rate drops by 23°/s each second, reaching 0 near 2.6 s, for a total
					// turn of about 60·2.61 − 11.5·2.61² ≈ 78°. From 2 s the speed also eases from
					// 7 by 4 per second, reaching 1 at 3.5 s.
					if (rotate2 > 0) {
						
						rotate2 -= Time.deltaTime * 23;
						
					}
					if (_creatTime > 2 && speed2 > 1) {
						
						speed2 -= Time.deltaTime * 4;
						
					}
					
					_thisTransform.Translate (_thisTransform.forward * speed2 * Time.deltaTime, Space.World);
					
					_thisTransform.Rotate (Vector3.up, rotate2 * Time.deltaTime, Space.World);
					
					
				}
				
				if (_creatTime > 4 && _creatTime < 10) {
					
					// From about 1, climbing 80 per second, the speed reaches 30 in roughly 0.36
					// s, giving a sudden dash that lasts until 10 s.
					if (speed2 < 30) {
						
						speed2 += Time.deltaTime * 80;
						
					}
					
					_thisTransform.Translate (_thisTransform.forward * speed2 * Time.deltaTime, Space.World);
					
				}
				
				if (_creatTime > 10) {
					
					Destroy (gameObject);
					
				}
				
			} else {
				
				if (_fallSpeed < 10) {
					
					_fallSpeed += 1f;
					
				}
				
				_thisTransform.Translate (-Vector3.up * _fallSpeed * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (_thisTransform.forward, Time.deltaTime * 180, Space.World);
				
				_thisTransform.Translate (_thisTransform.forward * 10 * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (Quaternion.Euler (_thisTransform.eulerAngles.x, _thisTransform.eulerAngles.y, 0) * -Vector3.right, Time.deltaTime * (-30), Space.World);
				
			}
			
			break;

		case PATH.DOWNWARD4:
			
			if (_alive) {
				
				if (_creatTime > 0 && _creatTime <= 4) {
					
					if (speed1 != 1) {
						speed2 = 7;
						speed1 = 1;
					}
					
					if (rotate1 != 1) {
						
						rotate1 = 1;
						rotate2 = 60;
						
					}
					
					if (rotate2 > 0) {
						
						rotate2 -= Time.deltaTime * 23;
						
					}
					if (_creatTime > 2 && speed2 > 1) {
						
						speed2 -= Time.deltaTime * 4;
						
					}
					
					_thisTransform.Translate (_thisTransform.forward * speed2 * Time.deltaTime, Space.World);
					
					// DOWNWARD4 matches DOWNWARD3 except for the yaw sign, so it turns the other
					// way.
					_thisTransform.Rotate (Vector3.up, -rotate2 * Time.deltaTime, Space.World);
					
					
				}
				
				if (_creatTime > 4 && _creatTime < 10) {
					
					if (speed2 < 30) {
						
						speed2 += Time.deltaTime * 80;
						
					}
					
					_thisTransform.Translate (_thisTransform.forward * speed2 * Time.deltaTime, Space.World);
					
				}
				
				if (_creatTime > 10) {
					
					Destroy (gameObject);
					
				}
				
			} else {
				
				if (_fallSpeed < 10) {
					
					_fallSpeed += 1f;
					
				}
				
				_thisTransform.Translate (-Vector3.up * _fallSpeed * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (_thisTransform.forward, Time.deltaTime * 180, Space.World);
				
				_thisTransform.Translate (_thisTransform.forward * 10 * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (Quaternion.Euler (_thisTransform.eulerAngles.x, _thisTransform.eulerAngles.y, 0) * -Vector3.right, Time.deltaTime * (-30), Space.World);
				
				
			}
			
			break;
		
		case PATH.DOWNWARD_ROTATE:
        case PATH.DOWNWARD_ROTATE1:
			if (_alive) {
				
				// Forward at 10 units/s with a constant 60°/s roll, so 13 s gives 780°, just over
				// two full rolls.
				_thisTransform.Translate (_thisTransform.forward * 10 * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (_thisTransform.forward, 60 * Time.deltaTime, Space.World);

				if (_creatTime > 13) {
					Destroy (gameObject);
				}
			} else {

				if (_fallSpeed < 10) {
					
					// _fallSpeed grows by 0.3 per frame here, needing 34 frames to pass 10 (33 ×
					// 0.3 = 9.9).
					_fallSpeed += 0.3f;
					
				}
				
				_thisTransform.Translate (-Vector3.up * _fallSpeed * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (_thisTransform.forward, Time.deltaTime * 180, Space.World);
				
				_thisTransform.Translate (_thisTransform.forward * 10 * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (Quaternion.Euler (_thisTransform.eulerAngles.x, _thisTransform.eulerAngles.y, 0) * -Vector3.right, Time.deltaTime * (-30), Space.World);
			}
		
			break;

		case PATH.UP_ARC:
			
			if (_alive) {
				
				_thisTransform.Translate (_thisTransform.forward * 10 * Time.deltaTime, Space.World);
				// Yaws at −30°/s for the first 4 s, 120° in total.
				if (_creatTime < 4) {
					_thisTransform.Rotate (Vector3.up, Time.deltaTime * (-30), Space.World);
				}
				// A Lerp with t = 0.1·Δt eases the bank toward z = 80° by a small fraction each
				// frame, with no fixed duration. x and y are copied from the current rotation, so
				// only the bank changes.
				_thisTransform.rotation = Quaternion.Lerp (_thisTransform.rotation, Quaternion.Euler (_thisTransform.rotation.eulerAngles.x, _thisTransform.rotation.eulerAngles.y, 80), Time.deltaTime * 0.1f);

				if (_creatTime > 10) {
					Destroy (gameObject);
					
				}
				
			} else {
				
				if (_fallSpeed < 10) {
					
					_fallSpeed += 0.3f;
					
				}
				
				_thisTransform.Translate (-Vector3.up * _fallSpeed * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (_thisTransform.forward, Time.deltaTime * 180, Space.World);
				
				_thisTransform.Translate (_thisTransform.forward * 10 * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (Quaternion.Euler (_thisTransform.eulerAngles.x, _thisTransform.eulerAngles.y, 0) * -Vector3.right, Time.deltaTime * (-30), Space.World);
				
			}
			
			break;

		case PATH.DOWN_ARC:
			
			if (_alive) {
				
				// Twice the usual speed. It yaws at −25°/s for 8 s, 200° in total, and banks
				// toward 80° five times faster than UP_ARC.
				_thisTransform.Translate (_thisTransform.forward * 20 * Time.deltaTime, Space.World);

				if (_creatTime < 8) {
					_thisTransform.Rotate (Vector3.up, Time.deltaTime * (-25), Space.World);
				}

				_thisTransform.rotation = Quaternion.Lerp (_thisTransform.rotation, Quaternion.Euler (_thisTransform.rotation.eulerAngles.x, _thisTransform.rotation.eulerAngles.y, 80), Time.deltaTime*0.5f);
				
				if (_creatTime > 10) {
					Destroy (gameObject);
				}
			} else {
				
				if (_fallSpeed < 10) {
					
					_fallSpeed += 0.3f;
					
				}
				
				_thisTransform.Translate (-Vector3.up * _fallSpeed * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (_thisTransform.forward, Time.deltaTime * 180, Space.World);
				
				_thisTransform.Translate (_thisTransform.forward * 10 * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (Quaternion.Euler (_thisTransform.eulerAngles.x, _thisTransform.eulerAngles.y, 0) * -Vector3.right, Time.deltaTime * (-30), Space.World);
				
			}
			
			break;


		case PATH.LEFT_ARC:
			
			if (_alive) {
				
				// Yaws at +25°/s for the whole life (275° by 11 s). The bank eases toward −80° in
				// 0–2 s, swings to +80° in 2–3 s, then returns toward −80° until 11 s.
				_thisTransform.Translate (_thisTransform.forward * 8 * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (Vector3.up, Time.deltaTime * 25, Space.World);
				
				if (_creatTime > 0 && _creatTime < 2) {
					
					_thisTransform.rotation = Quaternion.Lerp (_thisTransform.rotation, Quaternion.Euler (_thisTransform.rotation.eulerAngles.x, _thisTransform.rotation.eulerAngles.y, -80), Time.deltaTime * 0.5f);
				
				}
				
				if (_creatTime >= 2 && _creatTime < 3) {
					
					_thisTransform.rotation = Quaternion.Lerp (_thisTransform.rotation, Quaternion.Euler (_thisTransform.rotation.eulerAngles.x, _thisTransform.rotation.eulerAngles.y, 80), Time.deltaTime);
				
				}
				
				if (_creatTime >= 3 && _creatTime < 11) {
					
					_thisTransform.rotation = Quaternion.Lerp (_thisTransform.rotation, Quaternion.Euler (_thisTransform.rotation.eulerAngles.x, _thisTransform.rotation.eulerAngles.y, -80), Time.deltaTime);
					
				}
				
				if (_creatTime > 11) {
					
					Destroy (gameObject);
					
				}
				
			} else {
				
				if (_fallSpeed < 10) {
					
					_fallSpeed += 0.3f;
					
				}
				
				_thisTransform.Translate (-Vector3.up * _fallSpeed * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (_thisTransform.forward, Time.deltaTime * 180, Space.World);
				
				_thisTransform.Translate (_thisTransform.forward * 10 * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (Quaternion.Euler (_thisTransform.eulerAngles.x, _thisTransform.eulerAngles.y, 0) * -Vector3.right, Time.deltaTime * (-30), Space.World);
				
			}
			
			break;

		case PATH.RIGHT_ARC:
			
			if (_alive) {
				
				_thisTransform.Translate (_thisTransform.forward * 8 * Time.deltaTime, Space.World);
				
				// RIGHT_ARC mirrors LEFT_ARC with the yaw and bank signs flipped.
				_thisTransform.Rotate (Vector3.up, Time.deltaTime * (-25), Space.World);
				
				if (_creatTime > 0 && _creatTime < 2) {
					
					_thisTransform.rotation = Quaternion.Lerp (_thisTransform.rotation, Quaternion.Euler (_thisTransform.rotation.eulerAngles.x, _thisTransform.rotation.eulerAngles.y, 80), Time.deltaTime * 0.5f);
					
				}
				
				if (_creatTime >= 2 && _creatTime < 3) {
					
					_thisTransform.rotation = Quaternion.Lerp (_thisTransform.rotation, Quaternion.Euler (_thisTransform.rotation.eulerAngles.x, _thisTransform.rotation.eulerAngles.y, -80), Time.deltaTime);
					
				}
				
				if (_creatTime >= 3 && _creatTime < 11) {
					
					_thisTransform.rotation = Quaternion.Lerp (_thisTransform.rotation, Quaternion.Euler (_thisTransform.rotation.eulerAngles.x, _thisTransform.rotation.eulerAngles.y, 80), Time.deltaTime);
					
				}
				
				if (_creatTime > 11) {
					
					Destroy (gameObject);
					
				}
				
			} else {
				
				if (_fallSpeed < 10) {
					
					_fallSpeed += 0.3f;
					
				}
				
				_thisTransform.Translate (-Vector3.up * _fallSpeed * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (_thisTransform.forward, Time.deltaTime * 180, Space.World);
				
				_thisTransform.Translate (_thisTransform.forward * 10 * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (Quaternion.Euler (_thisTransform.eulerAngles.x, _thisTransform.eulerAngles.y, 0) * -Vector3.right, Time.deltaTime * (-30), Space.World);
				
			}
			
			break;

		case PATH.X_ROTATE_RIGHT:
        case PATH.X_ROTATE_RIGHT1:
			
			if (_alive) {
				
				_thisTransform.Translate (_thisTransform.forward * 8 * Time.deltaTime, Space.World);
				
				
				// Between 2 and 6 s the plane turns at 90°/s about the fixed diagonal world axis
				// (−1,0,1), 360° over the 4 s window. A 90°/s roll about its own forward axis runs
				// alongside.
				if (_creatTime >= 2 && _creatTime < 6) {
					
					_thisTransform.Rotate (new Vector3 (-1, 0, 1), (-90) * Time.deltaTime, Space.World);
					
					_thisTransform.Rotate (_thisTransform.forward, Time.deltaTime * 90, Space.World);
					
				}
				
				if (_creatTime > 12) {
					
					Destroy (gameObject);
					
				}
				
			} else {
				
				if (_fallSpeed < 10) {
					
					_fallSpeed += 0.3f;
					
				}
				
				_thisTransform.Translate (-Vector3.up * _fallSpeed * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (_thisTransform.forward, Time.deltaTime * 180, Space.World);
				
				_thisTransform.Translate (_thisTransform.forward * 10 * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (Quaternion.Euler (_thisTransform.eulerAngles.x, _thisTransform.eulerAngles.y, 0) * -Vector3.right, Time.deltaTime * (-30), Space.World);
				
			}
			
			break;

		
		case PATH.X_ROTATE_LEFT:
        case PATH.X_ROTATE_LEFT1:
			
			if (_alive) {
				
				_thisTransform.Translate (_thisTransform.forward * 8 * Time.deltaTime, Space.World);
				
				
				if (_creatTime >= 2 && _creatTime < 6) {
					
					// X_ROTATE_LEFT mirrors X_ROTATE_RIGHT, using axis (1,0,1) and opposite signs.
					_thisTransform.Rotate (new Vector3 (1, 0, 1), (90) * Time.deltaTime, Space.World);
					
					_thisTransform.Rotate (_thisTransform.forward, Time.deltaTime * (-90), Space.World);
					
				}
				
				if (_creatTime > 12) {
					
					Destroy (gameObject);
					
				}
				
			} else {
				
				if (_fallSpeed < 10) {
					
					_fallSpeed += 0.3f;
					
				}
				
				_thisTransform.Translate (-Vector3.up * _fallSpeed * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (_thisTransform.forward, Time.deltaTime * 180, Space.World);
				
				_thisTransform.Translate (_thisTransform.forward * 10 * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (Quaternion.Euler (_thisTransform.eulerAngles.x, _thisTransform.eulerAngles.y, 0) * -Vector3.right, Time.deltaTime * (-30), Space.World);
				
			}
			
			break;	

		
		case PATH.UP_S:
			
			if (_alive) {
				
				_thisTransform.Translate (_thisTransform.forward * 10 * Time.deltaTime, Space.World);
				
				if (_creatTime > 0 && _creatTime <= 12) {
					
					// The sideways push follows the plane's own right axis, which turns with the
					// −60°/s roll, so the path weaves. 12 s of this gives 720°, two full rolls.
					_thisTransform.Translate (_thisTransform.right * 6 * Time.deltaTime, Space.World);
					
					_thisTransform.Rotate (_thisTransform.forward, -60 * Time.deltaTime, Space.World);
					
				}
				
				if (_creatTime > 12) {
					
					Destroy (gameObject);
					
				}

			} else {
				
				if (_fallSpeed < 10) {
					
					_fallSpeed += 0.3f;
					
				}
				
				_thisTransform.Translate (-Vector3.up * _fallSpeed * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (_thisTransform.forward, Time.deltaTime * 180, Space.World);
				
				_thisTransform.Translate (_thisTransform.forward * 10 * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (Quaternion.Euler (_thisTransform.eulerAngles.x, _thisTransform.eulerAngles.y, 0) * -Vector3.right, Time.deltaTime * (-30), Space.World);
				
			}
			
			break;

		case PATH.SCREEN_CIRCLE_RIGHT:
			
			if (_alive) {
				
				_thisTransform.Translate (_thisTransform.forward * 10 * Time.deltaTime, Space.World);
				
				if (_creatTime >= 2 && _creatTime < 7) {
					
					// The yaw rate ramps by 90 per second to 90°/s at 3 s. That gives about 45°
					// during the ramp plus 360° over 3–7 s, roughly 405° of turn.
					if (rotate1 < 90) {
						
						rotate1 += 90 * Time.deltaTime;
						
					}
					
					_thisTransform.Rotate (Vector3.up, rotate1 * Time.deltaTime, Space.World);
					
					// Banks in during 2–3 s (rate ramped to 90°/s, about 45°), then banks back out
					// during 5.5–6.5 s using rotate3. The inner test uses > 2 while the outer one
					// uses >= 2.
					if (_creatTime > 2 && _creatTime < 3) {
						
						if (rotate2 < 90) {
							
							rotate2 += 90 * Time.deltaTime;
							
						}
						
						_thisTransform.Rotate (_thisTransform.forward, -rotate2 * Time.deltaTime, Space.World);
						
					}
					
					if (_creatTime > 5.5 && _creatTime < 6.5f) {
						
						if (rotate3 < 90) {
							
							rotate3 += 90 * Time.deltaTime;
							
						}
						
						_thisTransform.Rotate (_thisTransform.forward, rotate3 * Time.deltaTime, Space.World);
					
					}
				}
				
				// After the circle, rolls at 90°/s from 6.5 to 10 s, about 315°.
				if (_creatTime >= 6.5f && _creatTime < 10) {
					
					_thisTransform.Rotate (_thisTransform.forward, 90 * Time.deltaTime, Space.World);
					
				}
				
				if (_creatTime > 11) {
					
					Destroy (gameObject);
					
				}
				
			} else {
				
				if (_fallSpeed < 10) {
					
					_fallSpeed += 0.3f;
					
				}
				
				_thisTransform.Translate (-Vector3.up * _fallSpeed * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (_thisTransform.forward, Time.deltaTime * 180, Space.World);
				
				_thisTransform.Translate (_thisTransform.forward * 10 * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (Quaternion.Euler (_thisTransform.eulerAngles.x, _thisTransform.eulerAngles.y, 0) * -Vector3.right, Time.deltaTime * (-30), Space.World);
				
			}
			
			break;

		case PATH.SCREEN_CIRCLE_LEFT:
			
			if (_alive) {
				
				_thisTransform.Translate (_thisTransform.forward * 10 * Time.deltaTime, Space.World);
				
				if (_creatTime >= 2 && _creatTime < 7) {
					
					
				
					if (rotate1 < 90) {
						
						rotate1 += 90 * Time.deltaTime;
						
					}
					
					// SCREEN_CIRCLE_LEFT mirrors the right circle with every sign flipped.
					_thisTransform.Rotate (Vector3.up, -rotate1 * Time.deltaTime, Space.World);
					
					if (_creatTime > 2 && _creatTime < 3) {
						
						if (rotate2 < 90) {
							
							rotate2 += 90 * Time.deltaTime;
							
						}
						
						_thisTransform.Rotate (_thisTransform.forward, rotate2 * Time.deltaTime, Space.World);
						
					}
					
					if (_creatTime > 5.5f && _creatTime < 6.5f) {
						
						if (rotate3 < 90) {
							
							rotate3 += 90 * Time.deltaTime;
							
						}
						
						_thisTransform.Rotate (_thisTransform.forward, -rotate3 * Time.deltaTime, Space.World);
						
					}
					
				}
				
				if (_creatTime >= 6.5f && _creatTime < 10) {
					
					_thisTransform.Rotate (_thisTransform.forward, -90 * Time.deltaTime, Space.World);
					
				}
				
				if (_creatTime > 11) {
					
					Destroy (gameObject);
					
				}

			} else {
				
				if (_fallSpeed < 10) {
					
					_fallSpeed += 0.3f;
					
				}
				
				_thisTransform.Translate (-Vector3.up * _fallSpeed * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (_thisTransform.forward, Time.deltaTime * 180, Space.World);
				
				_thisTransform.Translate (_thisTransform.forward * 10 * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (Quaternion.Euler (_thisTransform.eulerAngles.x, _thisTransform.eulerAngles.y, 0) * -Vector3.right, Time.deltaTime * (-30), Space.World);
				
			}
			
			break;
		
		case PATH.LEFT:
			
			if (_alive) {
				
				_thisTransform.Translate (_thisTransform.forward * 10 * Time.deltaTime, Space.World);
				
				// The roll rate ramps to 120°/s over 1–2 s, about 60° of roll. From 2 s a second
				// rate ramps to 180°/s the other way and keeps the plane spinning until it is
				// destroyed at 11 s.
				if (_creatTime > 1 && _creatTime <= 2) {
					
					if (rotate1 < 120) {
						
						rotate1 += Time.deltaTime * 120;
						
					}
					
					_thisTransform.Rotate (_thisTransform.forward, -rotate1 * Time.deltaTime, Space.World);
				
				}
				
				if (_creatTime > 2) {
					
					
					
					if (rotate2 < 180) {
						
						rotate2 += Time.deltaTime * 180;
						
					}
					
					
					_thisTransform.Rotate (_thisTransform.forward, rotate2 * Time.deltaTime, Space.World);
				
				}
				
				if (_creatTime > 11) {
					
					Destroy (gameObject);
					
				}

			} else {
				
				if (_fallSpeed < 10) {
					
					_fallSpeed += 0.3f;
					
				}
				
				_thisTransform.Translate (-Vector3.up * _fallSpeed * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (_thisTransform.forward, Time.deltaTime * 180, Space.World);
				
				_thisTransform.Translate (_thisTransform.forward * 10 * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (Quaternion.Euler (_thisTransform.eulerAngles.x, _thisTransform.eulerAngles.y, 0) * -Vector3.right, Time.deltaTime * (-30), Space.World);
				
			}

			
			break;

		
		case PATH.RIGHT:
			
			if (_alive) {
				
				_thisTransform.Translate (_thisTransform.forward * 10 * Time.deltaTime, Space.World);
				
				if (_creatTime > 1 && _creatTime <= 2) {
					
					if (rotate1 < 120) {
						
						rotate1 += Time.deltaTime * 120;
						
					}
					
					// RIGHT mirrors LEFT with the roll signs flipped.
					_thisTransform.Rotate (_thisTransform.forward, rotate1 * Time.deltaTime, Space.World);
				
				}
				
				if (_creatTime > 2) {
					
					
					
					if (rotate2 < 180) {
						
						rotate2 += Time.deltaTime * 180;
						
					}
					
					
					_thisTransform.Rotate (_thisTransform.forward, -rotate2 * Time.deltaTime, Space.World);
				
				}
				
				if (_creatTime > 11) {
					
					Destroy (gameObject);
					
				}				

			} else {
				
				if (_fallSpeed < 10) {
					
					_fallSpeed += 0.3f;
					
				}
				
				_thisTransform.Translate (-Vector3.up * _fallSpeed * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (_thisTransform.forward, Time.deltaTime * 180, Space.World);
				
				_thisTransform.Translate (_thisTransform.forward * 10 * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (Quaternion.Euler (_thisTransform.eulerAngles.x, _thisTransform.eulerAngles.y, 0) * -Vector3.right, Time.deltaTime * (-30), Space.World);
				
			}
			
			break;
		
		case PATH.MIDDLE_LEFT:
			
			if (_alive) {
				
				_thisTransform.Translate (_thisTransform.forward * 8 * Time.deltaTime, Space.World);
				
				// The roll rate rotate2 climbs by 90 per second toward 150, reaching it near 1.67
				// s. During 2–3 s it falls by 90 per second to about 60, and after 3 s it is no
				// longer applied.
				if (_creatTime > 0 && _creatTime <= 2) {
					
					if (rotate2 < 150) {
						
						rotate2 += Time.deltaTime * 90;
						
					}
					
					_thisTransform.Rotate (_thisTransform.forward, rotate2 * Time.deltaTime, Space.World);
				
				}
				
				if (_creatTime > 2 && _creatTime < 3) {
					
					if (rotate2 > 0) {
						
						rotate2 -= Time.deltaTime * 90;
						
					}
					
					_thisTransform.Rotate (_thisTransform.forward, rotate2 * Time.deltaTime, Space.World);
				
				}
				
				// This window overlaps the two above. The yaw rate rotate1 ramps by 10 per second
				// to 30°/s at 3.5 s, giving about 45° + 105° = 150° of turn by 7 s.
				if (_creatTime > 0.5f && _creatTime <= 7) {
					
					if (rotate1 < 30) {
						
						rotate1 += Time.deltaTime * 10;
						
					}
					
					
					_thisTransform.Rotate (Vector3.up, Time.deltaTime * rotate1, Space.World);
				
				}
				
				
				if (_creatTime > 11) {
					
					Destroy (gameObject);
					
				}

			} else {
				
				if (_fallSpeed < 10) {
					
					_fallSpeed += 0.3f;
					
				}
				
				_thisTransform.Translate (-Vector3.up * _fallSpeed * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (_thisTransform.forward, Time.deltaTime * 180, Space.World);
				
				_thisTransform.Translate (_thisTransform.forward * 10 * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (Quaternion.Euler (_thisTransform.eulerAngles.x, _thisTransform.eulerAngles.y, 0) * -Vector3.right, Time.deltaTime * (-30), Space.World);
				
			}
			
			break;
		
		case PATH.MIDDLE_RIGHT:
			
			if (_alive) {
				
				_thisTransform.Translate (_thisTransform.forward * 8 * Time.deltaTime, Space.World);
				
				if (_creatTime > 0 && _creatTime <= 2) {
					
					if (rotate2 < 150) {
						
						rotate2 += Time.deltaTime * 90;
						
					}
					
					// MIDDLE_RIGHT mirrors MIDDLE_LEFT with the roll and yaw signs flipped.
					_thisTransform.Rotate (_thisTransform.forward, -rotate2 * Time.deltaTime, Space.World);
				
				}
				
				if (_creatTime > 2 && _creatTime < 3) {
					
					if (rotate2 > 0) {
						
						rotate2 -= Time.deltaTime * 90;
						
					}
					
					_thisTransform.Rotate (_thisTransform.forward, -rotate2 * Time.deltaTime, Space.World);
				
				}
				
				if (_creatTime > 0.5f && _creatTime <= 7) {
					
					if (rotate1 < 30) {
						
						rotate1 += Time.deltaTime * 10;
						
					}
					
					
					_thisTransform.Rotate (Vector3.up, Time.deltaTime * -rotate1, Space.World);
				
				}
				
				
				if (_creatTime > 11) {
					
					Destroy (gameObject);
					
				}

			} else {
				
				if (_fallSpeed < 10) {
					
					_fallSpeed += 0.3f;
					
				}
				
				_thisTransform.Translate (-Vector3.up * _fallSpeed * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (_thisTransform.forward, Time.deltaTime * 180, Space.World);
				
				_thisTransform.Translate (_thisTransform.forward * 10 * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (Quaternion.Euler (_thisTransform.eulerAngles.x, _thisTransform.eulerAngles.y, 0) * -Vector3.right, Time.deltaTime * (-30), Space.World);
				
			}
			
			break;

		case PATH.LEFT_UP_RIGHT_DOWN:
			
			if (_alive) {
				
				_thisTransform.Translate (_thisTransform.forward * 15 * Time.deltaTime, Space.World);
				
				// Between 4 and 6.5 s the yaw ramps to 90°/s by 5 s (45° + 135° = 180°, a U-turn).
				// Meanwhile the roll ramps to 180°/s by 5 s (90° + 270° = 360°, one full roll).
				if (_creatTime > 4 && _creatTime <= 6.5f) {
					
					if (rotate1 < 90) {
						
						rotate1 += Time.deltaTime * 90;
						
					}
					
					_thisTransform.Rotate (Vector3.up, rotate1 * Time.deltaTime, Space.World);
					
					if (rotate2 < 180) {
						
						rotate2 += Time.deltaTime * 180;
						
					}
					
					_thisTransform.Rotate (_thisTransform.forward, -rotate2 * Time.deltaTime, Space.World);
				
				}
				
			
				
				if (_creatTime > 12) {
					
					Destroy (gameObject);
					
				}
				

			} else {
				
				if (_fallSpeed < 10) {
					
					_fallSpeed += 0.3f;
					
				}
				
				_thisTransform.Translate (-Vector3.up * _fallSpeed * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (_thisTransform.forward, Time.deltaTime * 180, Space.World);
				
				_thisTransform.Translate (_thisTransform.forward * 10 * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (Quaternion.Euler (_thisTransform.eulerAngles.x, _thisTransform.eulerAngles.y, 0) * -Vector3.right, Time.deltaTime * (-30), Space.World);
				
			}
			

			
			break;

		
		case PATH.DOWN_UP_DOWN:
			
			if (_alive) {
				
				_thisTransform.Translate (_thisTransform.forward * 15 * Time.deltaTime, Space.World);
				
				if (_creatTime > 3 && _creatTime <= 5.5f) {
					
					if (rotate1 < 90) {
						
						rotate1 += Time.deltaTime * 90;
						
					}
					
					// Vector3.right in Space.World is the fixed world X axis, so this pitches the
					// plane about 180° (45° during the ramp plus 135°), a half loop, whatever its
					// yaw.
					_thisTransform.Rotate (Vector3.right, -rotate1 * Time.deltaTime, Space.World);
					
					// The roll rate is capped at 140°/s, reached about 0.78 s into the window. It
					// is then unwound at 180 per second during 5.5–6.5 s.
					if (rotate2 < 140) {
						
						rotate2 += Time.deltaTime * 180;
						
					}
					
					_thisTransform.Rotate (_thisTransform.forward, -rotate2 * Time.deltaTime, Space.World);
				
				}
				
				if (_creatTime > 5.5f && _creatTime < 6.5f) {
					
					if (rotate2 > 0) {
						
						rotate2 -= Time.deltaTime * 180;
						
					}
					
					_thisTransform.Rotate (_thisTransform.forward, -rotate2 * Time.deltaTime, Space.World);
				
				}
				
				if (_creatTime > 12) {
					
					Destroy (gameObject);
					
				}
				

			} else {
				
				if (_fallSpeed < 10) {
					
					_fallSpeed += 0.3f;
					
				}
				
				_thisTransform.Translate (-Vector3.up * _fallSpeed * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (_thisTransform.forward, Time.deltaTime * 180, Space.World);
				
				_thisTransform.Translate (_thisTransform.forward * 10 * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (Quaternion.Euler (_thisTransform.eulerAngles.x, _thisTransform.eulerAngles.y, 0) * -Vector3.right, Time.deltaTime * (-30), Space.World);
				
			}
			
			break;
		
		case PATH.RIGHT_UP_LEFT_DOWN:
			
			if (_alive) {
				
				_thisTransform.Translate (_thisTransform.forward * 15 * Time.deltaTime, Space.World);
				
				if (_creatTime > 4 && _creatTime <= 6.5f) {
					
					if (rotate1 < 90) {
						
						rotate1 += Time.deltaTime * 90;
						
					}
					
					// RIGHT_UP_LEFT_DOWN mirrors LEFT_UP_RIGHT_DOWN with the yaw and roll signs
					// flipped.
					_thisTransform.Rotate (Vector3.up, -rotate1 * Time.deltaTime, Space.World);
					
					if (rotate2 < 180) {
						
						rotate2 += Time.deltaTime * 180;
						
					}
					
					_thisTransform.Rotate (_thisTransform.forward, rotate2 * Time.deltaTime, Space.World);
				
				}
				
			
				
				if (_creatTime > 12) {
					
					Destroy (gameObject);
					
				}
				

			} else {
				
				if (_fallSpeed < 10) {
					
					_fallSpeed += 0.3f;
					
				}
				
				_thisTransform.Translate (-Vector3.up * _fallSpeed * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (_thisTransform.forward, Time.deltaTime * 180, Space.World);
				
				_thisTransform.Translate (_thisTransform.forward * 10 * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (Quaternion.Euler (_thisTransform.eulerAngles.x, _thisTransform.eulerAngles.y, 0) * -Vector3.right, Time.deltaTime * (-30), Space.World);
				
			}
			

			
			break;
		
		case PATH.ROW_LEFT_RIGHT:
			
			if (_alive) {
				
				// Straight flight at 8 units/s. The direction comes only from the heading given at
				// spawn, and ROW_RIGHT_LEFT below moves the same way.
				_thisTransform.Translate (_thisTransform.forward * 8 * Time.deltaTime, Space.World);

				if (_creatTime > 10) {
					
					Destroy (gameObject);
					
				}				
				
			} else {
				
				if (_fallSpeed < 10) {
					
					_fallSpeed += 0.3f;
					
				}
				
				_thisTransform.Translate (-Vector3.up * _fallSpeed * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (_thisTransform.forward, Time.deltaTime * 180, Space.World);
				
				_thisTransform.Translate (_thisTransform.forward * 10 * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (Quaternion.Euler (_thisTransform.eulerAngles.x, _thisTransform.eulerAngles.y, 0) * -Vector3.right, Time.deltaTime * (-30), Space.World);
				
			}
			
			break;
		
		case PATH.ROW_RIGHT_LEFT:
			
			if (_alive) {
				
				_thisTransform.Translate (_thisTransform.forward * 8 * Time.deltaTime, Space.World);
				
			

				
				if (_creatTime > 10) {
					
					Destroy (gameObject);
					
				}
				

			} else {
				
				if (_fallSpeed < 10) {
					
					_fallSpeed += 0.3f;
					
				}
				
				_thisTransform.Translate (-Vector3.up * _fallSpeed * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (_thisTransform.forward, Time.deltaTime * 180, Space.World);
				
				_thisTransform.Translate (_thisTransform.forward * 10 * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (Quaternion.Euler (_thisTransform.eulerAngles.x, _thisTransform.eulerAngles.y, 0) * -Vector3.right, Time.deltaTime * (-30), Space.World);
				
			}

			break;		


		

		
		case PATH.X_ROTATE:
			
			if (_alive) {
				
				_thisTransform.Translate (_thisTransform.forward * 10 * Time.deltaTime, Space.World);
				
				// Roll and world-X pitch rates both ramp by 120 per second to 120°/s by 1.5 s and
				// hold until 3.5 s. They then decay by 120 per second to about 60°/s by 4 s, after
				// which neither is applied.
				if (_creatTime > 0.5f && _creatTime <= 3.5f) {
					
					if (rotate1 < 120) {
						
						rotate1 += Time.deltaTime * 120;
						
					}
					
					_thisTransform.Rotate (_thisTransform.forward, -rotate1 * Time.deltaTime, Space.World);
					
					
					
					if (rotate2 < 120) {
						
						rotate2 += Time.deltaTime * 120;
						
					}
					
					_thisTransform.Rotate (Vector3.right, Time.deltaTime * rotate2, Space.World);
					
				}
				
				if (_creatTime > 3.5f && _creatTime <= 4) {
					
					if (rotate1 > 0) {
						
						rotate1 -= Time.deltaTime * 120;
						
					}
					
					_thisTransform.Rotate (_thisTransform.forward, -rotate1 * Time.deltaTime, Space.World);
					
					
					
					if (rotate2 > 0) {
						
						rotate2 -= Time.deltaTime * 120;
						
					}
					
					_thisTransform.Rotate (Vector3.right, Time.deltaTime * rotate2, Space.World);
					
				}
				
				if (_creatTime > 12) {
					
					Destroy (gameObject);
					
				}

			} else {
				
				if (_fallSpeed < 10) {
					
					_fallSpeed += 0.3f;
					
				}
				
				_thisTransform.Translate (-Vector3.up * _fallSpeed * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (_thisTransform.forward, Time.deltaTime * 180, Space.World);
				
				_thisTransform.Translate (_thisTransform.forward * 10 * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (Quaternion.Euler (_thisTransform.eulerAngles.x, _thisTransform.eulerAngles.y, 0) * -Vector3.right, Time.deltaTime * (-30), Space.World);
				
			}
			
			break;

		case PATH.LEFT_ARC_UP:
			
			if (_alive) {
				
				_thisTransform.Translate (_thisTransform.forward * 10 * Time.deltaTime, Space.World);
				
				if (_creatTime > 0 && _creatTime <= 1.5) {
					
					// For the first 1.5 s the plane slides along world +X at 6 units/s while
					// rolling at −370°/s, about 555° in total.
					_thisTransform.Translate (Vector3.right * 6 * Time.deltaTime, Space.World);
					
					_thisTransform.Rotate (_thisTransform.forward, Time.deltaTime * -370, Space.World);
					
				}
				
								
				// During 1.5–4 s the forward speed rises to 16 (10 + 6), with a slow +30°/s roll
				// and, from 1.8 s, a −25°/s yaw (about 55° by 4 s). After 4 s only the base 10
				// units/s remains until 12 s.
				if (_creatTime > 1.5 && _creatTime <= 4) {
					
					_thisTransform.Translate (_thisTransform.forward * 6 * Time.deltaTime, Space.World);
					
					_thisTransform.Rotate (_thisTransform.forward, Time.deltaTime * 30, Space.World);
					
					if(_creatTime>1.8)
					_thisTransform.Rotate (Vector3.up, Time.deltaTime * (-25), Space.World);
					
				}
				
				if (_creatTime > 12) {
					
					Destroy (gameObject);
					
				}
				
			} else {
				
				if (_fallSpeed < 10) {
					
					_fallSpeed += 0.3f;
					
				}
				
				_thisTransform.Translate (-Vector3.up * _fallSpeed * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (_thisTransform.forward, Time.deltaTime * 180, Space.World);
				
				_thisTransform.Translate (_thisTransform.forward * 10 * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (Quaternion.Euler (_thisTransform.eulerAngles.x, _thisTransform.eulerAngles.y, 0) * -Vector3.right, Time.deltaTime * (-30), Space.World);
				
			}

			break;
		
		case PATH.RIGHT_ARC_UP:
			
			if (_alive) {
				
				_thisTransform.Translate (_thisTransform.forward * 10 * Time.deltaTime, Space.World);
				
				if (_creatTime > 0 && _creatTime <= 1.5) {
					
					// RIGHT_ARC_UP mirrors LEFT_ARC_UP, using world −X and opposite roll and yaw.
					_thisTransform.Translate (Vector3.right * (-6) * Time.deltaTime, Space.World);
					
					_thisTransform.Rotate (_thisTransform.forward, Time.deltaTime * 370, Space.World);
					
				}
				
								
				if (_creatTime > 1.5 && _creatTime <= 4) {
					
					_thisTransform.Translate (_thisTransform.forward * 6 * Time.deltaTime, Space.World);
					
					_thisTransform.Rotate (_thisTransform.forward, Time.deltaTime * (-30), Space.World);
					
					if(_creatTime>1.8)
					_thisTransform.Rotate (Vector3.up, Time.deltaTime * (25), Space.World);
					
				}
				
				if (_creatTime > 12) {
					
					Destroy (gameObject);
					
				}
				
			} else {
				
				if (_fallSpeed < 10) {
					
					_fallSpeed += 0.3f;
					
				}
				
				_thisTransform.Translate (-Vector3.up * _fallSpeed * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (_thisTransform.forward, Time.deltaTime * 180, Space.World);
				
				_thisTransform.Translate (_thisTransform.forward * 10 * Time.deltaTime, Space.World);
				
				_thisTransform.Rotate (Quaternion.Euler (_thisTransform.eulerAngles.x, _thisTransform.eulerAngles.y, 0) * -Vector3.right, Time.deltaTime * (-30), Space.World);
				
			}

			break;

		}		
	}

	/// <summary>
	/// Fires one burst per call: after startBulletTime it fires BulletCount times, BulletTime
	/// apart, and then ends. Start and Update call it at most once per plane, since _isStrat is
	/// never cleared.
	/// </summary>
	public IEnumerator fire ()
	{
		yield return new WaitForSeconds (startBulletTime);

		{

			// If no player exists when the delay ends, the whole burst is skipped and the
			// coroutine ends.
			if (PlaneMaster.Player) {

				// Keeping only yaw drops pitch and roll, so unaimed bullets fly level along the
				// heading even mid-roll. The rotation is taken once, so later shots in the burst
				// keep this heading while the plane turns.
				fireRotation = Quaternion.Euler (0, _thisTransform.rotation.eulerAngles.y, 0);

				if (IsMiddle) {

					if (IsPlayer) {

						for (int i = 0; i < BulletCount; i++) {

							if (Bullet) {

								// Using the player's y as the spawn height puts bullets in the
								// player's flight plane. LookAt then points each bullet at where
								// the player is at that moment.
								GameObject bullet = (GameObject)Instantiate (Bullet, new Vector3 (FirePoint [0].position.x, PlaneMaster.Player.transform.position.y, FirePoint [0].position.z), fireRotation);

								bullet.transform.LookAt (PlaneMaster.Player.transform.position);

							}

							yield return new WaitForSeconds (BulletTime);

						}

					} else {

						for (int i = 0; i < BulletCount; i++) {

							if (Bullet) {

								// Unaimed version: same spawn point, heading fireRotation.
								Instantiate (Bullet, new Vector3 (FirePoint [0].position.x, PlaneMaster.Player.transform.position.y, FirePoint [0].position.z), fireRotation);

							}

							yield return new WaitForSeconds (BulletTime);

						}

					}

				} else {

					if (IsPlayer) {

						for (int i = 0; i < BulletCount; i++) {

							if (Bullet) {

								// Twin shots take x from FirePoint 1 and 2 but z from FirePoint 0,
								// so both spawn at the same depth and height.
								GameObject bullet = (GameObject)Instantiate (Bullet, new Vector3 (FirePoint [1].position.x, PlaneMaster.Player.transform.position.y, FirePoint [0].position.z), fireRotation);

								bullet.transform.LookAt (PlaneMaster.Player.transform.position);

								bullet = (GameObject)Instantiate (Bullet, new Vector3 (FirePoint [2].position.x, PlaneMaster.Player.transform.position.y, FirePoint [0].position.z), fireRotation);

								bullet.transform.LookAt (PlaneMaster.Player.transform.position);

							}

							yield return new WaitForSeconds (BulletTime);

						}

					} else {

						for (int i = 0; i < BulletCount; i++) {

							if (Bullet) {

								// Unaimed twin version: both bullets share fireRotation, so they
								// fly parallel.
								Instantiate (Bullet, new Vector3 (FirePoint [1].position.x, PlaneMaster.Player.transform.position.y, FirePoint [0].position.z), fireRotation);

								Instantiate (Bullet, new Vector3 (FirePoint [2].position.x, PlaneMaster.Player.transform.position.y, FirePoint [0].position.z), fireRotation);

							}

							yield return new WaitForSeconds (BulletTime);

						}

					}

				}


			}
		}

	}

	void shadow ()
	{
		Ray shadow_ray = new Ray (_thisTransform.position, shadow_direction);

		// GetPoint uses the normalised direction, so the shadow sits exactly shadow_h units from
		// the plane.
		plane_shadow.transform.position = shadow_ray.GetPoint (shadow_h);

		// Copies the full rotation, bank and roll included, so the shadow mirrors the plane's
		// attitude, including its death spin.
		plane_shadow.transform.rotation = _thisTransform.rotation;
	}

}
