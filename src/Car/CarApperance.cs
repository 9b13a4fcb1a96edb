/*
 * Drives how the player's car looks: it builds the car body, trail and effect objects from pooled
 * prefabs and switches them as the car changes color, speeds up, jumps, collides and wins.
 * InitCarApperance must run first, in the order tail, car, effects. It fills carTrans with three
 * colored bodies and with the trail objects, and most other methods use those. Changes to the
 * "car_config" and "tail_config" context keys rebuild the car or the trail through the listeners
 * registered in Awake. Collision methods turn the car's color against a barrier's color into game
 * events, a failure, or a collide effect played on carTrans.
 */
using Control;
using DG.Tweening;
using Game;
using game.mode;
using Song.Unity;
using Song.Unity.Effect;
using Song.Unity.GameObjects;
using Song.Unity.UI;
using System.Collections.Generic;
using UnityEngine;
using jalriNor.Cs;
using jalriNor.Excel;
using jalriNor.Unity.GameObjects;

namespace Car
{
	public class CarApperance : brinenor.unity.@extension.BaseMonoBehaviour
	{
		private CarManager manager;
		public MotionBlur motionBlur;
		public Light carLight;
		public float tailOffsetY;
		/// <summary>
		/// Holds one or two pooled trail objects, as set by the trail bean's count. They are
		/// parented under carTrans and kept until ReleaseTail returns them to the pool.
		/// </summary>
		private GameObject[] goTail;
		private GameObject redCar;
		private GameObject yellowCar;
		private GameObject blueCar;
		private GameObject jiasuxian;
		private GameObject jiasu;
		private GameObject penshe;
		private GameObject luodi;
		private GameObject jumpAirTail;
		private GameObject boom;
		private GameObject challengeWinEffect;
		private GameObject endlessWinEffect;
		private GameObject jinbilizi;
		public GameObject hudun;
		public Transform mainCamera;
		public Transform effectCamera;
		public Transform carTrans;
		public ColorState ColorState = ColorState.RED;
		private Sequence jumpEffect;
		private LineRenderer[] jumpLineRenderers;
		private TailLineRenderer[] tailLineRenderers;
		public LineRenderer[] trailLineRenderer;
		private List<SpeedCarWheel> wheels = new List<SpeedCarWheel>();
		/// <summary>
		/// Has one slot per body, in the order red, yellow, blue, as InitCar fills them. A slot
		/// stays null when that body has no TankAnim, which is why Play and Stop check for null.
		/// </summary>
		private TankAnim[] tankAnim = new TankAnim[3];
		private Sequence seqEnter;
		private static TweenCallback fx;
		/// <summary>
		/// Setting true activates every trail object, but setting false leaves them active. In both
		/// cases the trail line renderers are turned on or off.
		/// </summary>
		public bool trailOpen
		{
			set
			{
				if (value)
				{
					for (int i = 0; i < this.goTail.Length; i++)
					{
						this.goTail[i].SetActive(value);
					}
				}
				if (this.trailLineRenderer != null)
				{
					for (int i = 0; i < this.trailLineRenderer.Length; i++)
					{
						this.trailLineRenderer[i].enabled = value;
					}
				}
			}
		}
		/// <summary>
		/// Falls back to searching children by name only for cameras not set in the inspector. The
		/// registered listeners make later skin changes rebuild the car or trail.
		/// </summary>
		private void Awake()
		{
			this.manager = base.GetComponent<CarManager>();
			if (this.mainCamera == null)
			{
				this.mainCamera = base.transform.FindChildRecursive("MainCamera");
			}
			if (this.effectCamera == null)
			{
				this.effectCamera = base.transform.FindChildRecursive("EffectCamera");
			}
			Singleton<GameContext>.Instance.RegisterKvListener<string>("car_config", new System.Action<string, string, string, object[]>(this.ChangeCarSkin));
			Singleton<GameContext>.Instance.RegisterKvListener<string>("tail_config", new System.Action<string, string, string, object[]>(this.ChangeTailSkin));
			this.carLight = base.GetComponentInChildren<Light>();
		}
		/// <summary>
		/// The tail must be built before the car because InitCar reactivates goTail at its end.
		/// Effects come last, after carTrans has its bodies.
		/// </summary>
		public void InitCarApperance()
		{
			this.InitTail(Singleton<GameContext>.Instance.tail_config);
			this.InitCar(Singleton<GameContext>.Instance.car_config);
			this.InitEffect();
		}
		/// <summary>
		/// The wheels list holds wheels from all three bodies, so hidden bodies' wheels are enabled
		/// too.
		/// </summary>
		public void Play()
		{
			for (int i = 0; i < this.wheels.Count; i++)
			{
				this.wheels[i].enabled = true;
			}
			for (int i = 0; i < this.tankAnim.Length; i++)
			{
				if (this.tankAnim[i] != null)
				{
					this.tankAnim[i].enabled = true;
				}
			}
			this.SetBoom(false);
		}
		public void Stop()
		{
			for (int i = 0; i < this.wheels.Count; i++)
			{
				this.wheels[i].enabled = false;
			}
			for (int i = 0; i < this.tankAnim.Length; i++)
			{
				if (this.tankAnim[i] != null)
				{
					this.tankAnim[i].enabled = false;
				}
			}
		}
		public void SetBoom(bool active)
		{
			this.boom.SetActive(active);
			ParticleHelper.TurnParticles(this.boom, active);
		}
		/// <summary>
		/// The trail is rebuilt after the car because InitTail places the trails using the x and z
		/// of the current car_config bean. InitCar's recursive deactivation of carTrans also
		/// affects the trails.
		/// </summary>
		private void ChangeCarSkin(string key, string oldValue, string newValue, params object[] messages)
		{
			this.InitCar(newValue);
			this.InitTail(Singleton<GameContext>.Instance.tail_config);
		}
		private void ChangeTailSkin(string key, string oldValue, string newValue, params object[] messages)
		{
			this.InitTail(newValue);
		}
		/// <summary>
		/// Releases the previous trail objects to the pool, then takes one or two new ones by the
		/// trail config id. One trail sits centered at (0, tailOffsetY, z). Two trails sit mirrored
		/// at +x and -x, where x and z come from the current car's bean. The line renderers are
		/// then cached and recolored.
		/// </summary>
		private void InitTail(string tailID)
		{
			this.ReleaseTail();
			TailConfig tail = SingletonScript<GameModel>.Instance.GetTail(tailID);
			TailBean bean = jalriNor.Unity.GlobalSingletonScript<Config.JsonConfig.JsonConfig>.Instance.tailJson.GetBean(tailID);
			if (bean.count == 1)
			{
				this.goTail = new GameObject[1];
				this.goTail[0] = SingletonScript<ObjectPoolMgr>.Instance.GetObj(tail.id, null, false);
			}
			else if (bean.count == 2)
			{
				this.goTail = new GameObject[2];
				this.goTail[0] = SingletonScript<ObjectPoolMgr>.Instance.GetObj(tail.id, null, false);
				this.goTail[1] = SingletonScript<ObjectPoolMgr>.Instance.GetObj(tail.id, null, false);
			}
			else
			{
				// Any count other than 1 or 2 only logs an error here. goTail then still refers to
				// the previous, already released array.
				Debug.LogError("拖尾数目不对");
			}
			CarBean carBean = jalriNor.Unity.GlobalSingletonScript<Config.JsonConfig.JsonConfig>.Instance.carJson.GetBean(Singleton<GameContext>.Instance.car_config);
			for (int i = 0; i < this.goTail.Length; i++)
			{
				GameObjectHelper.SetParentZero(this.goTail[i].transform, this.carTrans);
				this.goTail[i].transform.localPosition = new Vector3(0f, this.tailOffsetY, (float)carBean.z);
			}
			if (bean.count == 2)
			{
				this.goTail[0].transform.localPosition = new Vector3((float)carBean.x, this.tailOffsetY, (float)carBean.z);
				this.goTail[1].transform.localPosition = new Vector3(-(float)carBean.x, this.tailOffsetY, (float)carBean.z);
			}
			this.trailLineRenderer = new LineRenderer[this.goTail.Length];
			for (int i = 0; i < this.goTail.Length; i++)
			{
				this.trailLineRenderer[i] = this.goTail[i].GetComponentInChildren<LineRenderer>();
			}
			this.SetTailColor();
		}
		/// <summary>
		/// Rebuilds all three color bodies from scratch. carTrans is deactivated recursively and
		/// only its root is reactivated, which also switches off any trails under it; the loop at
		/// the end turns those trails back on. After the rebuild the blue body is shown and the
		/// wheels and tank animations are stopped.
		/// </summary>
		private void InitCar(string carID)
		{
			GameObjectHelper.ClearChildren(this.carTrans, new string[0]);
			this.carTrans.gameObject.SetActiveRecursively(false);
			this.carTrans.gameObject.SetActive(true);
			this.ReleaseCar();
			this.redCar = this.AddCar(ColorState.RED, carID);
			this.yellowCar = this.AddCar(ColorState.YELLOW, carID);
			this.blueCar = this.AddCar(ColorState.BLUE, carID);
			for (int i = 0; i < this.tankAnim.Length; i++)
			{
				this.tankAnim[i] = null;
			}
			this.tankAnim[0] = this.redCar.GetComponentInChildren<TankAnim>();
			this.tankAnim[1] = this.yellowCar.GetComponentInChildren<TankAnim>();
			this.tankAnim[2] = this.blueCar.GetComponentInChildren<TankAnim>();
			// CarBlink's cached renderers must be refreshed because the bodies were just replaced.
			base.GetComponent<CarBlink>().CachedRenderer();
			this.SetCarColor(ColorState.BLUE);
			this.Stop();
			for (int i = 0; i < this.goTail.Length; i++)
			{
				this.goTail[i].SetActive(true);
			}
		}
		/// <summary>
		/// Maps speed linearly from GameConfig.MinSpeed up to 140 onto a factor t. Mathf.Lerp
		/// clamps t to 0..1, so speeds outside that range give the end values. At MinSpeed the
		/// trail's _ScrollX is -1.5 and the wheel speed is 300. At 140 they are -5.25 and 1050. The
		/// wheels are updated only when trail renderers exist.
		/// </summary>
		public void SetTailSpeed(float speed)
		{
			if (this.trailLineRenderer != null)
			{
				float n = 3.5f;
				float t = (speed - GameConfig.MinSpeed) / (140f - GameConfig.MinSpeed);
				for (int i = 0; i < this.trailLineRenderer.Length; i++)
				{
					// sharedMaterial changes the material asset itself, so every renderer that
					// uses this material scrolls the same way.
					this.trailLineRenderer[i].sharedMaterial.SetFloat("_ScrollX", -Mathf.Lerp(1.5f, 1.5f * n, t));
				}
				if (this.wheels != null)
				{
					for (int j = 0; j < this.wheels.Count; j++)
					{
						this.wheels[j].speed = Mathf.Lerp(300f, 300f * n, t);
					}
				}
			}
		}
		/// <summary>
		/// Puts the jump air trail back under carTrans before the old bodies are released. It then
		/// destroys the three per-color pools, so the next AddCar loads prefabs for the new car id,
		/// and empties the wheel list that AddCar fills again.
		/// </summary>
		private void ReleaseCar()
		{
			if (this.jumpAirTail)
			{
				GameObjectHelper.SetParentZero(this.jumpAirTail.transform, this.carTrans);
			}
			SingletonScript<ObjectPoolMgr>.Instance.ReleaseObj(this.redCar);
			SingletonScript<ObjectPoolMgr>.Instance.ReleaseObj(this.blueCar);
			SingletonScript<ObjectPoolMgr>.Instance.ReleaseObj(this.yellowCar);
			SingletonScript<ObjectPoolMgr>.Instance.DestroyPool(Utils.GetCarName(ColorState.RED));
			SingletonScript<ObjectPoolMgr>.Instance.DestroyPool(Utils.GetCarName(ColorState.YELLOW));
			SingletonScript<ObjectPoolMgr>.Instance.DestroyPool(Utils.GetCarName(ColorState.BLUE));
			this.wheels.Clear();
		}
		private void ReleaseTail()
		{
			if (this.goTail == null)
			{
				return;
			}
			for (int i = 0; i < this.goTail.Length; i++)
			{
				SingletonScript<ObjectPoolMgr>.Instance.ReleaseObj(this.goTail[i]);
			}
		}
		/// <summary>
		/// Takes each effect from the pool and parents it with a zeroed local transform. The speed
		/// lines follow the main camera, the challenge win effect follows the UI camera and the
		/// endless win effect follows the effect camera on the particle_effect layer. The other
		/// effects follow carTrans. The shield sits 0.4 above the car and starts hidden, and the
		/// jump air line renderers start disabled.
		/// </summary>
		private void InitEffect()
		{
			this.jiasuxian = SingletonScript<ObjectPoolMgr>.Instance.GetObj("jiasuxian", null, false);
			GameObjectHelper.SetParentZero(this.jiasuxian.transform, this.mainCamera);
			this.jiasu = SingletonScript<ObjectPoolMgr>.Instance.GetObj("jiasu", null, false);
			GameObjectHelper.SetParentZero(this.jiasu.transform, this.carTrans);
			this.penshe = SingletonScript<ObjectPoolMgr>.Instance.GetObj("penshe", null, false);
			GameObjectHelper.SetParentZero(this.penshe.transform, this.carTrans);
			this.luodi = SingletonScript<ObjectPoolMgr>.Instance.GetObj("luodi", null, false);
			GameObjectHelper.SetParentZero(this.luodi.transform, this.carTrans);
			this.jumpAirTail = SingletonScript<ObjectPoolMgr>.Instance.GetObj("kongzhongtuowei", null, false);
			GameObjectHelper.SetParentZero(this.jumpAirTail.transform, this.carTrans);
			this.jumpLineRenderers = this.jumpAirTail.GetComponentsInChildren<LineRenderer>();
			this.tailLineRenderers = this.jumpAirTail.GetComponentsInChildren<TailLineRenderer>();
			this.boom = SingletonScript<ObjectPoolMgr>.Instance.GetObj("boom", null, false);
			GameObjectHelper.SetParentZero(this.boom.transform, this.carTrans);
			this.challengeWinEffect = SingletonScript<ObjectPoolMgr>.Instance.GetObj("fx_shengli", null, false);
			GameObjectHelper.SetParentZero(this.challengeWinEffect.transform, SingletonScript<UIManager>.Instance.uiCamera.transform);
			this.endlessWinEffect = SingletonScript<ObjectPoolMgr>.Instance.GetObj("endless_win", null, false);
			GameObjectHelper.SetParentZero(this.endlessWinEffect.transform, this.effectCamera);
			GameObjectHelper.SetLayer(this.endlessWinEffect, LayerMask.NameToLayer("particle_effect"), true);
			this.jinbilizi = SingletonScript<ObjectPoolMgr>.Instance.GetObj("jinbilizi", null, false);
			GameObjectHelper.SetParentZero(this.jinbilizi.transform, this.carTrans);
			this.hudun = SingletonScript<ObjectPoolMgr>.Instance.GetObj("hudun", null, false);
			this.hudun.transform.SetParent(this.carTrans);
			this.hudun.transform.localPosition = new Vector3(0f, 0.4f, 0f);
			this.hudun.SetActive(false);
			this.SetJumpAirEffect(false);
		}
		public void OnCoin()
		{
			ParticleHelper.TurnParticles(this.jinbilizi, true);
		}
		public void WinEffect()
		{
			this.WinParticle();
			this.FinishedRaceAnim();
		}
		/// <summary>
		/// Chooses the endless win particles when GameManager reports IsEndlessB, and otherwise the
		/// challenge win particles.
		/// </summary>
		public void WinParticle()
		{
			if (SingletonScript<GameManager>.Instance.IsEndlessB())
			{
				ParticleHelper.TurnParticles(this.endlessWinEffect, true);
			}
			else
			{
				ParticleHelper.TurnParticles(this.challengeWinEffect, true);
			}
		}
		public void SpeedUpEffect()
		{
			ParticleHelper.TurnParticles(this.jiasuxian, true);
			ParticleHelper.TurnParticles(this.penshe, true);
			ParticleHelper.TurnParticles(this.jiasu, true);
		}
		public void SpeedUpEffectOff()
		{
			ParticleHelper.TurnParticles(this.jiasuxian, false);
			ParticleHelper.TurnParticles(this.penshe, false);
			ParticleHelper.TurnParticles(this.jiasu, false);
			this.SetMotionBlur(false);
		}
		/// <summary>
		/// Enabling also calls LateUpdate on the first two TailLineRenderers at once, so the jump
		/// air trail needs at least two of them.
		/// </summary>
		public void SetJumpAirEffect(bool enable)
		{
			if (this.jumpLineRenderers != null)
			{
				for (int i = 0; i < this.jumpLineRenderers.Length; i++)
				{
					this.jumpLineRenderers[i].enabled = enable;
				}
			}
			if (enable)
			{
				this.tailLineRenderers[0].LateUpdate();
				this.tailLineRenderers[1].LateUpdate();
			}
		}
		public void Luodi()
		{
			ParticleHelper.TurnParticles(this.luodi, true);
		}
		public void StageJumpEffect()
		{
			ParticleHelper.TurnParticles(this.jiasuxian, true);
			ParticleHelper.TurnParticles(this.jiasu, true);
			// Kills any running jump sequence before the spin animation starts.
			if (this.jumpEffect != null)
			{
				this.jumpEffect.Kill(false);
			}
			Animator animator = base.GetComponentInChildren<Animator>();
			animator.enabled = true;
			animator.Play("xuanzhuan_01");
		}
		/// <summary>
		/// Besides stopping the effects, it plays "chedong" and puts the jump air trail back under
		/// carTrans with zeroed position and rotation.
		/// </summary>
		public void StageJumpEffectOff()
		{
			ParticleHelper.TurnParticles(this.jiasuxian, false);
			ParticleHelper.TurnParticles(this.jiasu, false);
			this.SetJumpAirEffect(false);
			Animator animator = base.GetComponentInChildren<Animator>();
			animator.enabled = true;
			animator.Play("chedong");
			this.jumpAirTail.transform.parent = this.carTrans;
			this.jumpAirTail.transform.ZeroLocalPosRot();
		}
		public void FinishedRaceAnim()
		{
			Animator animator = base.GetComponentInChildren<Animator>();
			animator.enabled = true;
			animator.Play("zhongdian");
		}
		/// <summary>
		/// Takes a body for one color from that color's pool, loading it from the car's config
		/// path. The body is placed at the origin of carTrans, tagged "Car" and put on the "che"
		/// layer. It gets a trigger BoxCollider and a Rigidbody without gravity. Children named
		/// lun1 to lun4 that exist get a SpeedCarWheel at speed 400 and are added to the shared
		/// wheel list, so the list can reach twelve wheels.
		/// </summary>
		private GameObject AddCar(ColorState color, string carId)
		{
			CarConfig car = SingletonScript<GameModel>.Instance.GetCar(carId);
			GameObject body = SingletonScript<ObjectPoolMgr>.Instance.GetObj(Utils.GetCarName(color), Utils.GetCarPath(color, car), true);
			body.transform.SetParent(this.carTrans);
			body.transform.localPosition = Vector3.zero;
			body.transform.localEulerAngles = Vector3.zero;
			this.carTrans.tag = "Car";
			CachedMaterialColor materialColor = body.GetComponent<CachedMaterialColor>();
			if (materialColor != null)
			{
				materialColor.SetOrigin();
			}
			body.tag = "Car";
			NGUITools.SetLayer(body, LayerMask.NameToLayer("che"));
			BoxCollider boxCollider = NGUITools.AddMissingComponent<BoxCollider>(body);
			boxCollider.isTrigger = true;
			Rigidbody rigidbody = NGUITools.AddMissingComponent<Rigidbody>(body);
			rigidbody.useGravity = false;
			for (int i = 1; i <= 4; i++)
			{
				Transform wheel = body.transform.Find(string.Format("lun{0}", i));
				if (!wheel)
				{
					continue;
				}
				SpeedCarWheel speedCarWheel = NGUITools.AddMissingComponent<SpeedCarWheel>(wheel.gameObject);
				speedCarWheel.speed = 400f;
				this.wheels.Add(speedCarWheel);
			}
			return body;
		}
		public virtual void ChangeColorState(ColorState colorState)
		{
			this.ColorState = colorState;
			this.SetCarColor(colorState);
		}
		/// <summary>
		/// Hides all three bodies and then shows only the one matching color. Any other state, such
		/// as a special or SCORE_EMPTY, leaves all three hidden.
		/// </summary>
		private void SetCarColor(ColorState color)
		{
			this.redCar.SetActiveRecursively(false);
			this.blueCar.SetActiveRecursively(false);
			this.yellowCar.SetActiveRecursively(false);
			switch (color)
			{
			case ColorState.RED:
				this.redCar.SetActiveRecursively(true);
				this.redCar.SetRenderEnable(true);
				break;
			case ColorState.BLUE:
				this.blueCar.SetActiveRecursively(true);
				this.blueCar.SetRenderEnable(true);
				break;
			case ColorState.YELLOW:
				this.yellowCar.SetActiveRecursively(true);
				this.yellowCar.SetRenderEnable(true);
				break;
			}
			// The trail color follows the ColorState field, not this argument. InitCar's
			// SetCarColor(BLUE) therefore keeps the trail colored for the stored state.
			this.SetTailColor();
		}
		/// <summary>
		/// The start and end colors depend on the current ColorState and on whether the road config
		/// marks the trail color as light.
		/// </summary>
		public void SetTailColor()
		{
			if (this.trailLineRenderer == null)
			{
				return;
			}
			bool colorIsLight = SingletonScript<GameModel>.Instance.GetTailColorIsLight(Singleton<GameContext>.Instance.road_config);
			Color tailColorStart = SingletonComponent<ThemeColorConfig>.Instance.GetTailColorStart(this.ColorState, colorIsLight);
			Color tailColorEnd = SingletonComponent<ThemeColorConfig>.Instance.GetTailColorEnd(this.ColorState, colorIsLight);
			for (int i = 0; i < this.trailLineRenderer.Length; i++)
			{
				this.trailLineRenderer[i].SetColors(tailColorStart, tailColorEnd);
			}
		}
		/// <summary>
		/// Kills any earlier enter sequence so that only one delayed page show is pending. The
		/// active body is picked in the order blue, red, yellow. It plays "jinru" and shows the
		/// main page 0.5 seconds later.
		/// </summary>
		public void CarEnterStage()
		{
			if (this.seqEnter != null)
			{
				this.seqEnter.Kill(false);
				this.seqEnter = null;
			}
			GameObject body;
			if (this.blueCar.activeSelf)
			{
				body = this.blueCar;
			}
			else if (this.redCar.activeSelf)
			{
				body = this.redCar;
			}
			else
			{
				body = this.yellowCar;
			}
			Animator animator = body.GetComponent<Animator>();
			animator.enabled = true;
			animator.Play("jinru");
			this.seqEnter = DOTween.Sequence().AppendInterval(0.5f).AppendCallback(delegate
			{
				SingletonScript<UIManager>.Instance.Show(UIConfig.PageMain, new object[0]);
			});
		}
		/// <summary>
		/// Does nothing unless the manager is playing. Events and failure apply only when
		/// GlobalData.isFromLaunch is set. A matching color sends a special or normal collide
		/// event, and a mismatch calls OnFail(false). The collide effect plays whenever the car is
		/// playing.
		/// </summary>
		public virtual void CollideBucket(ColorState barrier)
		{
			if (!this.manager.IsPlaying)
			{
				return;
			}
			if (Singleton<GlobalData>.Instance.isFromLaunch)
			{
				if (Utils.IsSameColor(this.ColorState, barrier))
				{
					if (Utils.IsSpecialBarrier(this.ColorState, barrier))
					{
						switch (barrier)
						{
						case ColorState.RED_SPECIAL:
							SingletonScript<GameEventHandler>.Instance.Notify(GameEvent.CollideSpecialRed, new object[0]);
							break;
						case ColorState.BLUE_SPECIAL:
							SingletonScript<GameEventHandler>.Instance.Notify(GameEvent.CollideSpecialBlue, new object[0]);
							break;
						case ColorState.YELLOW_SPECIAL:
							SingletonScript<GameEventHandler>.Instance.Notify(GameEvent.CollideSpecialYellow, new object[0]);
							break;
						}
					}
					else
					{
						switch (barrier)
						{
						case ColorState.RED:
							SingletonScript<GameEventHandler>.Instance.Notify(GameEvent.CollideRed, new object[0]);
							break;
						case ColorState.BLUE:
							SingletonScript<GameEventHandler>.Instance.Notify(GameEvent.CollideBlue, new object[0]);
							break;
						case ColorState.YELLOW:
							SingletonScript<GameEventHandler>.Instance.Notify(GameEvent.CollideYellow, new object[0]);
							break;
						case ColorState.SCORE_EMPTY:
							SingletonScript<GameEventHandler>.Instance.Notify(GameEvent.CollideScoreEmtpy, new object[0]);
							break;
						}
					}
				}
				else
				{
					SingletonScript<GameManager>.Instance.OnFail(false);
				}
			}
			// The effect mesh always comes from the blue body's "cheshen" child, whichever body is
			// visible.
			MeshFilter meshFilter = this.blueCar.transform.Find("cheshen").GetComponent<MeshFilter>();
			SingletonScript<EffectManager>.Instance.PlayCollideBucketEffect(Utils.GetEffectName(barrier), Vector3.zero, Vector3.zero, this.carTrans, 2f, meshFilter.mesh);
		}
		/// <summary>
		/// A barrier of another color counts as a SCORE_EMPTY collision only when avoidScore is
		/// set. A special barrier of the car's own color sends Miss, and a plain same-color barrier
		/// does nothing.
		/// </summary>
		public void CollideMiss(ColorState barrierColor, bool avoidScore)
		{
			if (!Utils.IsSameColor(barrierColor, this.ColorState))
			{
				if (avoidScore)
				{
					this.CollideBucket(ColorState.SCORE_EMPTY);
				}
			}
			else if (Utils.IsSpecialColor(barrierColor))
			{
				SingletonScript<GameEventHandler>.Instance.Notify(GameEvent.Miss, new object[0]);
			}
		}
		/// <summary>
		/// The state and visible body change first, then the theme. The change effect plays 0.42
		/// above carTrans, and the ChangeColor event is sent last.
		/// </summary>
		public virtual void CollideChange(ColorState color)
		{
			this.ChangeColorState(color);
			SingletonScript<ColorThemeManager>.Instance.SetTheme(color);
			MeshFilter meshFilter = this.blueCar.transform.Find("cheshen").GetComponent<MeshFilter>();
			SingletonScript<EffectManager>.Instance.PlayCollideBucketEffect(Utils.GetChangeEffectName(color), new Vector3(0f, 0.42f, 0f), Vector3.zero, this.carTrans, 2f, meshFilter.mesh);
			SingletonScript<GameEventHandler>.Instance.Notify(GameEvent.ChangeColor, new object[0]);
		}
		public void SetLight(bool active)
		{
			if (this.carLight)
			{
				this.carLight.gameObject.SetActive(active);
			}
		}
		private void OnDestroy()
		{
			Singleton<GameContext>.Instance.UnregisterKvListener<string>("car_config", new System.Action<string, string, string, object[]>(this.ChangeCarSkin));
			Singleton<GameContext>.Instance.UnregisterKvListener<string>("tail_config", new System.Action<string, string, string, object[]>(this.ChangeTailSkin));
		}
		/// <summary>
		/// Turns off the explosion, the speed-up effects and the motion blur, ends the jump state
		/// and puts each existing body back at a zeroed local position and rotation.
		/// StageJumpEffectOff reparents jumpAirTail, so InitEffect must have run first.
		/// </summary>
		public void Reset()
		{
			this.SetBoom(false);
			this.SpeedUpEffectOff();
			this.StageJumpEffectOff();
			if (this.redCar)
			{
				this.redCar.transform.ZeroLocalPosRot();
			}
			if (this.blueCar)
			{
				this.blueCar.transform.ZeroLocalPosRot();
			}
			if (this.yellowCar)
			{
				this.yellowCar.transform.ZeroLocalPosRot();
			}
		}
		public void SetHudun(bool value)
		{
			if (this.hudun)
			{
				this.hudun.SetActive(value);
			}
		}
		public void SetMotionBlur(bool enable)
		{
			if (this.motionBlur != null)
			{
				this.motionBlur.enabled = enable;
			}
		}
	}
}
