/*
 * Drives a menu camera that, once a mode is chosen through one of the Go methods, glides and turns
 * toward that mode's preset pose, shows a loading object and then loads a scene by build index. At
 * start it picks a field of view from the screen's aspect ratio and fills the best-score labels
 * and star-bar offsets from PlayerPrefs. The six mode flags are set by the Go methods and read
 * every frame by Update, where the first true flag in its fixed order wins. CamVlevo switches
 * between two idle headings used while no mode is chosen.
 */
using UnityEngine;
using UnityEngine.UI;

public class perenos_cameri : MonoBehaviour
{
	public GameObject jump_btn;

	public GameObject fly_btn;

	public GameObject run_btn;

	public GameObject spy_btn;

	public GameObject zig_btn;

	public GameObject zrek_btn;

	public GameObject Loads;

	public Transform text1;

	public Vector3 jump_cam = Vector3.zero;

	public Vector3 fly_cam = Vector3.zero;

	public Vector3 run_cam = Vector3.zero;

	public Vector3 spy_cam = Vector3.zero;

	public Vector3 zig_cam = Vector3.zero;

	public Vector3 rek_cam = Vector3.zero;

	public Text fl_best;

	public Text jm_best;

	public Text rn_best;

	public Text sp_best;

	public Text gs_best;

	public Text zg_best;

	public Text rek_best;

	public RectTransform zv_fly;

	public RectTransform zv_run;

	public RectTransform zv_jum;

	public RectTransform zv_spy;

	public RectTransform zv_zig;

	public RectTransform zv_rek;

	private bool jmp;

	private bool fli;

	private bool ryn;

	private bool spy;

	private bool zig;

	private bool rek;

	/// <summary>
	/// Seconds left before the chosen scene loads. Update lowers it only while a mode flag is set,
	/// so the switch comes about 1.5 seconds after a choice.
	/// </summary>
	private float timego = 1.5f;

	/// <summary>
	/// Static, so it keeps its value across scene loads within a run. Any value below -90 means it
	/// has not been measured yet, so the aspect ratio is read only on the first Start.
	/// </summary>
	private static float coeficientDiagonali = -100f;

	/// <summary>
	/// True turns the idle camera to yaw -70, false to yaw -111.
	/// </summary>
	private bool cam_sprava = true;

	public GameObject levoBtn;

	public GameObject pravoBtn;

	private void Start()
	{
		// Physics.gravity is global and survives scene loads, so the menu sets the standard value
		// each time it starts.
		Physics.gravity = new Vector3(0f, -9.81f, 0f);
		if (coeficientDiagonali < -90f)
		{
			// The cast makes this a float division: 1920x1080 gives about 1.78, not 1.
			coeficientDiagonali = (float)Screen.width / Screen.height;
		}
		Camera camera = GetComponent<Camera>();
		// Below 1.4 (4:3 is 1.33) gets 71 degrees, 1.4 up to 1.65 (16:10 is 1.6) gets 65, and
		// wider screens keep the camera's own field of view.
		if (coeficientDiagonali < 1.4f)
		{
			camera.fieldOfView = 71f;
		}
		else if (coeficientDiagonali < 1.65f)
		{
			camera.fieldOfView = 65f;
		}
		// GetInt returns 0 for a key that was never saved, so an unplayed mode shows 0.
		fl_best.text = PlayerPrefs.GetInt("best").ToString();
		jm_best.text = PlayerPrefs.GetInt("bestj").ToString();
		rn_best.text = PlayerPrefs.GetInt("bestr").ToString();
		sp_best.text = PlayerPrefs.GetInt("bests").ToString();
		// This score gets a label but no star bar below.
		gs_best.text = PlayerPrefs.GetInt("bestgs").ToString();
		zg_best.text = PlayerPrefs.GetInt("bestz").ToString();
		rek_best.text = PlayerPrefs.GetInt("bestrek").ToString();
		int flyBest = PlayerPrefs.GetInt("best");
		int jumpBest = PlayerPrefs.GetInt("bestj");
		int runBest = PlayerPrefs.GetInt("bestr");
		int spyBest = PlayerPrefs.GetInt("bests");
		int zigBest = PlayerPrefs.GetInt("bestz");
		int rekBest = PlayerPrefs.GetInt("bestrek");
		// Bar offsets by best score: 0 gives 0, 1–4 gives 50, 5–10 gives 100, 11–20 gives 150,
		// 21–29 gives 200, 30 and up gives 250; a best of 12 lands at 150. A negative value
		// matches no branch and leaves the bar where it is.
		if (flyBest == 0)
		{
			zv_fly.anchoredPosition = new Vector2(0f, 0f);
		}
		else if (flyBest > 0 && flyBest < 5)
		{
			zv_fly.anchoredPosition = new Vector2(50f, 0f);
		}
		else if (flyBest > 4 && flyBest < 11)
		{
			zv_fly.anchoredPosition = new Vector2(100f, 0f);
		}
		else if (flyBest > 10 && flyBest < 21)
		{
			zv_fly.anchoredPosition = new Vector2(150f, 0f);
		}
		else if (flyBest > 20 && flyBest < 30)
		{
			zv_fly.anchoredPosition = new Vector2(200f, 0f);
		}
		else if (flyBest > 29)
		{
			zv_fly.anchoredPosition = new Vector2(250f, 0f);
		}
		if (jumpBest == 0)
		{
			zv_jum.anchoredPosition = new Vector2(0f, 0f);
		}
		else if (jumpBest > 0 && jumpBest < 5)
		{
			zv_jum.anchoredPosition = new Vector2(50f, 0f);
		}
		else if (jumpBest > 4 && jumpBest < 11)
		{
			zv_jum.anchoredPosition = new Vector2(100f, 0f);
		}
		else if (jumpBest > 10 && jumpBest < 21)
		{
			zv_jum.anchoredPosition = new Vector2(150f, 0f);
		}
		else if (jumpBest > 20 && jumpBest < 30)
		{
			zv_jum.anchoredPosition = new Vector2(200f, 0f);
		}
		else if (jumpBest > 29)
		{
			zv_jum.anchoredPosition = new Vector2(250f, 0f);
		}
		if (runBest == 0)
		{
			zv_run.anchoredPosition = new Vector2(0f, 0f);
		}
		else if (runBest > 0 && runBest < 5)
		{
			zv_run.anchoredPosition = new Vector2(50f, 0f);
		}
		else if (runBest > 4 && runBest < 11)
		{
			zv_run.anchoredPosition = new Vector2(100f, 0f);
		}
		else if (runBest > 10 && runBest < 21)
		{
			zv_run.anchoredPosition = new Vector2(150f, 0f);
		}
		else if (runBest > 20 && runBest < 30)
		{
			zv_run.anchoredPosition = new Vector2(200f, 0f);
		}
		else if (runBest > 29)
		{
			zv_run.anchoredPosition = new Vector2(250f, 0f);
		}
		// Uses tighter bands than the others: 5–7, 8–9, 10–14, then 15 and up.
		if (spyBest == 0)
		{
			zv_spy.anchoredPosition = new Vector2(0f, 0f);
		}
		else if (spyBest > 0 && spyBest < 5)
		{
			zv_spy.anchoredPosition = new Vector2(50f, 0f);
		}
		else if (spyBest > 4 && spyBest < 8)
		{
			zv_spy.anchoredPosition = new Vector2(100f, 0f);
		}
		else if (spyBest > 7 && spyBest < 10)
		{
			zv_spy.anchoredPosition = new Vector2(150f, 0f);
		}
		else if (spyBest > 9 && spyBest < 15)
		{
			zv_spy.anchoredPosition = new Vector2(200f, 0f);
		}
		else if (spyBest > 14)
		{
			zv_spy.anchoredPosition = new Vector2(250f, 0f);
		}
		// Same bands as fly except 21–49 gives 200 and only 50 and up gives 250.
		if (zigBest == 0)
		{
			zv_zig.anchoredPosition = new Vector2(0f, 0f);
		}
		else if (zigBest > 0 && zigBest < 5)
		{
			zv_zig.anchoredPosition = new Vector2(50f, 0f);
		}
		else if (zigBest > 4 && zigBest < 11)
		{
			zv_zig.anchoredPosition = new Vector2(100f, 0f);
		}
		else if (zigBest > 10 && zigBest < 21)
		{
			zv_zig.anchoredPosition = new Vector2(150f, 0f);
		}
		else if (zigBest > 20 && zigBest < 50)
		{
			zv_zig.anchoredPosition = new Vector2(200f, 0f);
		}
		else if (zigBest > 49)
		{
			zv_zig.anchoredPosition = new Vector2(250f, 0f);
		}
		// Bands here are 11–15, 16–19, then 20 and up.
		if (rekBest == 0)
		{
			zv_rek.anchoredPosition = new Vector2(0f, 0f);
		}
		else if (rekBest > 0 && rekBest < 5)
		{
			zv_rek.anchoredPosition = new Vector2(50f, 0f);
		}
		else if (rekBest > 4 && rekBest < 11)
		{
			zv_rek.anchoredPosition = new Vector2(100f, 0f);
		}
		else if (rekBest > 10 && rekBest < 16)
		{
			zv_rek.anchoredPosition = new Vector2(150f, 0f);
		}
		else if (rekBest > 15 && rekBest < 20)
		{
			zv_rek.anchoredPosition = new Vector2(200f, 0f);
		}
		else if (rekBest > 19)
		{
			zv_rek.anchoredPosition = new Vector2(250f, 0f);
		}
	}

	private void Update()
	{
		// Each mode branch moves the camera toward its preset at 25 units per second, turns it
		// toward a fixed rotation, runs the countdown and hides both idle arrow buttons on every
		// frame.
		if (jmp)
		{
			transform.position = Vector3.MoveTowards(transform.position, jump_cam, 25f * Time.deltaTime);
			transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(0f, 300f, 270f), 130f * Time.deltaTime);
			timego -= Time.deltaTime;
			levoBtn.SetActive(false);
			pravoBtn.SetActive(false);
		}
		else if (fli)
		{
			transform.position = Vector3.MoveTowards(transform.position, fly_cam, 25f * Time.deltaTime);
			transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(6f, 265f, 0f), 40f * Time.deltaTime);
			timego -= Time.deltaTime;
			levoBtn.SetActive(false);
			pravoBtn.SetActive(false);
		}
		else if (ryn)
		{
			// The run branch only moves the camera and keeps its current rotation.
			transform.position = Vector3.MoveTowards(transform.position, run_cam, 25f * Time.deltaTime);
			levoBtn.SetActive(false);
			pravoBtn.SetActive(false);
			timego -= Time.deltaTime;
		}
		else if (spy)
		{
			transform.position = Vector3.MoveTowards(transform.position, spy_cam, 25f * Time.deltaTime);
			transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(6f, 305f, 0f), 40f * Time.deltaTime);
			timego -= Time.deltaTime;
			levoBtn.SetActive(false);
			pravoBtn.SetActive(false);
		}
		else if (zig)
		{
			transform.position = Vector3.MoveTowards(transform.position, zig_cam, 25f * Time.deltaTime);
			transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(4.526f, -131.14f, -93.943f), 130f * Time.deltaTime);
			timego -= Time.deltaTime;
			levoBtn.SetActive(false);
			pravoBtn.SetActive(false);
		}
		else if (rek)
		{
			transform.position = Vector3.MoveTowards(transform.position, rek_cam, 25f * Time.deltaTime);
			transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(0f, -142.075f, -90f), 130f * Time.deltaTime);
			timego -= Time.deltaTime;
			levoBtn.SetActive(false);
			pravoBtn.SetActive(false);
		}
		else if (cam_sprava)
		{
			transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(6f, -70f, 0f), 130f * Time.deltaTime);
		}
		else
		{
			transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(6f, -111f, 0f), 130f * Time.deltaTime);
		}
		// From 0.2 seconds left, the loading object is shown. For jump, zig and rek, whose target
		// rotations roll the camera about its z axis, text1 is also turned 90 degrees.
		if (timego < 0.2f)
		{
			if (jmp)
			{
				text1.localEulerAngles = new Vector3(0f, 0f, 90f);
			}
			else if (zig)
			{
				text1.localEulerAngles = new Vector3(0f, 0f, 90f);
			}
			else if (rek)
			{
				text1.localEulerAngles = new Vector3(0f, 0f, 90f);
			}
			Loads.SetActive(true);
		}
		// Disabling the component stops Update, so the level load is requested only once.
		if (timego < 0f)
		{
			if (jmp)
			{
				// Application.LoadLevel takes a build index; jump, fly, run, spy, zig and rek map
				// to 2, 1, 3, 4, 6 and 7.
				Application.LoadLevel(2);
			}
			else if (fli)
			{
				Application.LoadLevel(1);
			}
			else if (ryn)
			{
				Application.LoadLevel(3);
			}
			else if (spy)
			{
				Application.LoadLevel(4);
			}
			else if (zig)
			{
				Application.LoadLevel(6);
			}
			else if (rek)
			{
				Application.LoadLevel(7);
			}
			enabled = false;
		}
	}

	/// <summary>
	/// True turns to the -111 heading and shows only the right button; false turns to -70 and shows
	/// only the left. This has an effect only while no mode flag is set, since the mode branches
	/// hide both buttons every frame.
	/// </summary>
	public void CamVlevo(bool vlevov)
	{
		if (vlevov)
		{
			cam_sprava = false;
			levoBtn.SetActive(false);
			pravoBtn.SetActive(true);
		}
		else
		{
			cam_sprava = true;
			levoBtn.SetActive(true);
			pravoBtn.SetActive(false);
		}
	}

	/// <summary>
	/// Each Go method sets one flag and hides all six mode buttons so no second mode can be picked;
	/// nothing here ever clears the flag.
	/// </summary>
	public void GoJump()
	{
		jmp = true;
		jump_btn.SetActive(false);
		fly_btn.SetActive(false);
		run_btn.SetActive(false);
		spy_btn.SetActive(false);
		zig_btn.SetActive(false);
		zrek_btn.SetActive(false);
	}

	public void GoFly()
	{
		fli = true;
		jump_btn.SetActive(false);
		fly_btn.SetActive(false);
		run_btn.SetActive(false);
		spy_btn.SetActive(false);
		zig_btn.SetActive(false);
		zrek_btn.SetActive(false);
	}

	public void GoRun()
	{
		ryn = true;
		jump_btn.SetActive(false);
		fly_btn.SetActive(false);
		run_btn.SetActive(false);
		spy_btn.SetActive(false);
		zig_btn.SetActive(false);
		zrek_btn.SetActive(false);
	}

	public void GoSpy()
	{
		spy = true;
		jump_btn.SetActive(false);
		fly_btn.SetActive(false);
		run_btn.SetActive(false);
		spy_btn.SetActive(false);
		zig_btn.SetActive(false);
		zrek_btn.SetActive(false);
	}

	public void GoZig()
	{
		zig = true;
		jump_btn.SetActive(false);
		fly_btn.SetActive(false);
		run_btn.SetActive(false);
		spy_btn.SetActive(false);
		zig_btn.SetActive(false);
		zrek_btn.SetActive(false);
	}

	public void GoRek()
	{
		rek = true;
		jump_btn.SetActive(false);
		fly_btn.SetActive(false);
		run_btn.SetActive(false);
		spy_btn.SetActive(false);
		zig_btn.SetActive(false);
		zrek_btn.SetActive(false);
	}

	/// <summary>
	/// Unlike the other modes, this skips the camera move and timer and requests scene 5 at once,
	/// showing the loading object after the request.
	/// </summary>
	public void GoGS()
	{
		Application.LoadLevel(5);
		Loads.SetActive(true);
	}
}
