/*
 * Drives the player's swing. Pressing Space or calling OnPointerEnter casts a ray up and to the
 * right, drops an anchor where it hits and attaches the distance joint to it. Releasing frees the
 * joint and pushes the body up and right. The first press also hides the menu, shows the gameplay
 * UI and starts the ObstacleManager. Each physics step updates the distance score while alive,
 * plus the shown speed, the boost effect and the swing animation direction. Touching a laser or
 * colliding with an enemy calls Death once, which stops obstacles, records the score, shows the
 * game-over screen and blocks further input.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Drarofen.BraviNo;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Manages the player movements and different events, animations etc
/// </summary>
public class PlayerView : MonoBehaviour
{
	public Text Speed;
    public Text Score;

	public Vector3 CastAngle;

	public Transform CastPoint;

	public DistanceJoint2D DistanceJoint;

	public Rigidbody2D Anchor;

	public float ForceMagnitude;

	public Animator PlayerAnimator;

    public GameObject Boost;

    public GameObject MenuUI;

    public Sprite SoundOn;
    public Sprite SoundOff;
    public Image SoundIcon;
    public GameObject GameplayUI;
    public GameObject GameOverUI;
    public Text GameOverUIScore;
    public Text GameOverUIHighScore;

    public AudioSource BGMAudio;

    public GameObject PauseUI;

    [HideInInspector]
    public float CharacterSpeed;

    public Camera SkillCamera;

	Vector3 CharacterStartingPoint;

	float CurrentX;
	float PreviousX;

    bool IsFirstTime = true;

	int LayerMaskForRoof;

	LineRenderer Web;

	int CurrentScore;

    bool IsDead = false;
    // Use this for initialization
    public void Awake()
    {
        
        
    }
	public void Start () 
	{
		CharacterStartingPoint = transform.position;
		PlayerAnimator.SetBool ("Idle", true);

		// Ray hits ignore the Player and Obstacle layers; every other layer can catch the web.
		LayerMaskForRoof = ~(LayerMask.GetMask ("Player") | LayerMask.GetMask ("Obstacle"));

		Web = GetComponent<LineRenderer> ();

		CurrentX = PreviousX = 0;

        SyncBGM();
    }
	
	// Update is called once per frame
	public void Update () 
	{
		if (Input.GetKeyDown(KeyCode.Space))
		{
			OnPointerEnter ();
		}
		else if (Input.GetKeyUp(KeyCode.Space))
		{
			OnPointerExit ();
		}

		// The web's start follows the cast point every frame, while its end stays at the last
		// anchor set in OnPointerEnter.
		Web.SetPosition (0,CastPoint.position);
	}

	void FixedUpdate()
	{
        if(!IsDead)
        {
            // Score is the rounded straight-line distance from the start point: moving from (0,0)
            // to (30,4) gives about 30.27, so 30.
            CurrentScore = (int)(Mathf.Round(Vector3.Distance(CharacterStartingPoint, transform.position)));
            PlayerManager.Instance.UpdateScore(CurrentScore);

            Score.text = PlayerManager.Instance.GetScore().ToString();
        }

        // Horizontal velocity plus up to 0.1 of random jitter either way; ObstacleManager reads
        // this value to decide whether to spawn.
        CharacterSpeed = GetComponent<Rigidbody2D>().velocity.x + UnityEngine.Random.Range(-0.1f, 0.1f);

		Speed.text = CharacterSpeed.ToString();

        // The boost object is shown only above 25.
        if(CharacterSpeed > 25)
        {
            Boost.SetActive(true);
        }else
        {
            Boost.SetActive(false);
        }

		CurrentX = PlayerAnimator.gameObject.transform.position.x;

		// SwingType is 1 while moving right and 0 while moving left; it is left unchanged when x
		// has not moved.
		if (CurrentX > PreviousX)
		{
			PlayerAnimator.SetFloat ("SwingType",1);
		}
		else if (CurrentX < PreviousX)
		{
			PlayerAnimator.SetFloat ("SwingType",0);
		}

		PreviousX = CurrentX;
	}

    public void OnPointerEnter()
    {
        if (IsDead)
            return;
        SoundManager.Instance.PlaySound("Web");
        // Only the first press starts the run.
        if (IsFirstTime)
            StartGameplay();

		Web.enabled = true;

		PlayerAnimator.SetBool ("Idle", false);
		PlayerAnimator.SetBool ("Hold", true);

        // The joint is enabled before the raycast, so if the ray misses it stays connected to its
        // previous body.
        DistanceJoint.enabled = true;

		// The direction is (1, 2), so the ray climbs twice as fast as it moves right, for up to
		// 1000 units.
		RaycastHit2D hit = Physics2D.Raycast (CastPoint.position,Vector2.up + Vector2.right + Vector2.up, 1000, LayerMaskForRoof);

		if (hit.collider != null)
		{
			// A new anchor body is placed at the hit point and becomes the other end of the joint.
			Rigidbody2D NewAnchor = Instantiate (Anchor,hit.point,Quaternion.identity);

            DistanceJoint.connectedBody = NewAnchor;

			Web.SetPosition (1, NewAnchor.transform.position);
		}
	}

	public void OnPointerExit()
	{
        if (IsDead)
            return;
        // Integer Range(1,10) excludes 10, so this picks a sound from Jump1 to Jump9.
        SoundManager.Instance.PlaySound("Jump"+UnityEngine.Random.Range(1,10));

        DistanceJoint.enabled = false;

		PlayerAnimator.SetBool ("Hold", false);

		// Integer Range(0,5) gives a fall animation type from 0 to 4.
		PlayerAnimator.SetFloat ("FallType", UnityEngine.Random.Range (0, 5));

		Web.enabled = false;

		// Equal x and y force pushes the body up and to the right at 45 degrees.
		GetComponent<Rigidbody2D> ().AddForce (new Vector2 (ForceMagnitude, ForceMagnitude));
	}

	public void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.gameObject.tag == "Collectible")
		{
            PlayerManager.Instance.AddCoins(1);
			Destroy (collision.gameObject);
		}
        else if(collision.gameObject.tag == "Laser")
        {
            Death();
        }else if(collision.gameObject.tag == "SkillZone")
        {
            PlayerAnimator.SetTrigger("BackFlip");
        }
	}

	public void OnCollisionEnter2D(Collision2D collision)
	{
		if (collision.gameObject.tag == "Enemy")
		{
            Death();
        }
	}

    public void StartGameplay()
    {
        MenuUI.SetActive(false);
        GameplayUI.SetActive(true);
        FindObjectOfType<ObstacleManager>().StartObstacles();

        IsFirstTime = false;
    }

    public void Death()
    {
        // IsDead makes Death run only once, even if several hits arrive together; it also stops
        // scoring and input afterwards.
        if(!IsDead)
        {
            FindObjectOfType<ObstacleManager>().StopObstacles();
            SoundManager.Instance.PlaySound("PlayerHit");
            PlayerManager.Instance.UpdateScore(CurrentScore);
            PlayerManager.Instance.CheckForAd();

            PlayerAnimator.SetBool("Hold", false);
            Web.enabled = false;
            DistanceJoint.enabled = false;
            PlayerAnimator.SetTrigger("Death");

            GameOverUI.SetActive(true);
            GameOverUIScore.text = "Score "+PlayerManager.Instance.GetScore();
            GameOverUIHighScore.text = "Best "+PlayerManager.Instance.GetHighScore();
            GameplayUI.SetActive(false);

            MenuUI.SetActive(false);

            IsDead = true;
        }
        
    } 

	IEnumerator SlowMo()
	{
		
		Time.timeScale = 0.5f;
		yield return new WaitForSeconds (0.5f);
		Time.timeScale = 1f;
	}

	public void OnRestartClick()
	{
        SceneManager.LoadScene(Application.loadedLevelName);
	}

    public void ToggleSound()
    {
        SoundManager.Instance.ToggleMute();

        SyncBGM();
    }

    public void SyncBGM()
    {
        // Background music and the icon follow the SoundManager mute flag; called at start so they
        // match on every scene load.
        if (SoundManager.Instance.IsMuted())
            BGMAudio.mute = true;
        else
            BGMAudio.mute = false;
        SoundIcon.sprite = BGMAudio.mute ? SoundOff : SoundOn;
    }

	public void Share()
	{
        ActionsManager.Instance.AndroidShare();
	}

    public void OnLeaderboardClick()
    {
        PlayerManager.Instance.ShowLeaderboard();
    }
}
