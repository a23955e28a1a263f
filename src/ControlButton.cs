/*
 * Each on-screen button carries this component, and its GameObject name picks the ControlPlayer
 * action for a press or release. The three skill buttons run cooldowns whose full lengths are
 * loaded with ES2 in Awake. The remaining fraction of a cooldown is shown as the Image fill
 * amount. Input is ignored after a MissionComplete event or while the player lacks control.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using Dev90Lib.Observer;

public class ControlButton : MonoBehaviour, IPointerUpHandler, IPointerDownHandler
{
	public static ControlButton Instance;
	private float speedDownTime;
	private ControlPlayer controlPlayer;
	private bool isWin;
	private float timeDart;
	private float timeDummy;
	private float timeSpeed;
	public float tempTimeDart;
	public float tempTimeDumy;
	public float tempTimeSpeed;
	public Image ImagehideButton;

	void Awake()
	{
		// These maximums are loaded in Awake so they are ready before Start runs or any press
		// reads them.
		timeDart = ES2.Load<float>("keyNemTieu");
		timeDummy = ES2.Load<float>("KeyInvi");
		timeSpeed = ES2.Load<float>("KeyDash");
		Instance = this;
	}

	// Use this for initialization
	void Start()
	{
		speedDownTime = 1;
		controlPlayer = ControlPlayer.Instance;
		ImagehideButton = GetComponent<Image>();
		fillAmountImage(0);
		this.RegisterListener(EventID.MissionComplete, (sender, param) =>
		{
			isWin = true;
		});
		this.RegisterListener(EventID.BonuesRuby, (sender, param) =>
        {
            // Each BonuesRuby event doubles how fast the invisibility and speed cooldowns run; the
            // dart cooldown always runs at normal speed.
            speedDownTime = speedDownTime * 2.0f;
        });
    }

	// Update is called once per frame
	void Update()
	{
		if (tempTimeDart > 0)
		{
			tempTimeDart -= Time.deltaTime;
			ConvertTimeToFloat(tempTimeDart, timeDart);
		}
		if (tempTimeDumy > 0)
		{
			tempTimeDumy -= speedDownTime * Time.deltaTime;
			ConvertTimeToFloat(tempTimeDumy, timeDummy);
		}
		if (tempTimeSpeed > 0)
		{
			tempTimeSpeed -= speedDownTime * Time.deltaTime;
			ConvertTimeToFloat(tempTimeSpeed, timeSpeed);
		}
	}
	void ConvertTimeToFloat(float _time, float _maxtime)
	{
		// A zero or negative saved maximum is treated as 1 to avoid dividing by zero. For example,
		// 2.5 s left of a 5 s cooldown gives a fill of 0.5.
		if (_maxtime <= 0)
		{
			_maxtime = 1;
		}
		fillAmountImage(_time / _maxtime);
	}
	public void OnPointerDown(PointerEventData eventData)
	{
		
		if (!isWin && controlPlayer.isControl)
		{
			if (gameObject.name == "MoveLeft")
			{
				controlPlayer.MoveLeftDown();

			}
			if (gameObject.name == "MoveRight")
			{
				controlPlayer.MoveRightDown();
			}
			if (gameObject.name == "Jump")
			{
				controlPlayer.DoJumpplayer();
			}
			// A skill fires only when its counter has run out, and the press restarts that counter
			// at the full loaded length.
			if (gameObject.name == "At1" && tempTimeDumy <= 0)
			{
				controlPlayer.SkillInvisible();
				tempTimeDumy = timeDummy;
			}
			if (gameObject.name == "At2" && tempTimeSpeed <= 0)
			{
				tempTimeSpeed = timeSpeed;
				controlPlayer.SkillSpeed();
			}
			if (gameObject.name == "At3" && tempTimeDart <= 0)
			{
				controlPlayer.AddDart();
				tempTimeDart = timeDart;
			}
		}
	}
	public void OnPointerUp(PointerEventData eventData)
	{
		if (!isWin && controlPlayer.isControl)
		{
			if (gameObject.name == "MoveLeft")
			{
				controlPlayer.MoveLeftUp();

			}
			if (gameObject.name == "MoveRight")
			{
				controlPlayer.MoveRightUp();
			}
			if (gameObject.name == "Jump")
			{

			}
			if (gameObject.name == "At1")
			{


			}
			if (gameObject.name == "At2")
			{

			}
			if (gameObject.name == "At3")
			{


			}

		}
	}
	public void fillAmountImage(float _amount)
	{
		ImagehideButton.fillAmount = _amount;
	}
}
