/*
 * Drives the player's boxer with the same state chain as Opponent, but its stats come from the
 * PlayerStats statics and its punches come from the keyboard. Hits go to Opponent.ReceiveDamage,
 * and the opponent's hits arrive through ReceiveDamage here. Losing the last point of energy sends
 * GameOver with false to the GameLogic object, where Opponent sends true.
 */
using UnityEngine; using System.Collections;
public class PlayerBoxer : MonoBehaviour {
	[HideInInspector] public float down;
	public GameObject particles;
	public AudioClip hitSound;
	
	private float health, delay, maxHealth, startDelay, downFor, recover, delayKO;
	private bool attacking, dealtDamage, recovered;
	private Counter counter;
	private Animation anim;
	private Opponent opponent;
	
	void Start () {
		counter = GameObject.Find("Counter").GetComponent<Counter>();
		opponent = GameObject.Find("Opponent").GetComponent<Opponent>();
		anim = transform.Find("Boxer").GetComponent<Animation>();
		anim["Idle"].speed = PlayerStats.speed * 0.1f;
		anim.Play("Idle");
		health = PlayerStats.energy;
		maxHealth = health;
	}
	
	void Update () {
		// Each early return here blocks input until the boxer is standing and the 1.5 second grace
		// period has passed.
		if (delayKO > 0) {
			delayKO -= Time.deltaTime;
			return;
		}
		if (down > 0) {
			down -= Time.deltaTime;
			downFor += Time.deltaTime;
			counter.Adjust((int) downFor);
			return;
		}
		if (PlayerStats.energy <= 0 && !GameLogic.gameOver) {
			GameObject.Find("GameLogic").SendMessage("GameOver", false);
		} else {
			if (!recovered) {
				if (health < PlayerStats.energy) {
					health = PlayerStats.energy;
					anim["GetUp"].speed = PlayerStats.speed * 0.1f;
					anim.Play("GetUp");
				}
				recovered = true;
			}
		}
		if (recovered && recover < 1.5f) {
			recover += Time.deltaTime;
			return;
		}
		if (GameLogic.fighting) {
			// Keys are read before delay drops this frame, so a press while delay is still above
			// zero is refused by Punch, not queued.
			if (Input.GetKeyDown("a") || Input.GetKeyDown("left")) {
				Punch(true);
			}
			if (Input.GetKeyDown("d") || Input.GetKeyDown("right")) {
				Punch(false);
			}
			health += PlayerStats.cardio * Time.deltaTime * 0.1f;
			health = Mathf.Clamp(health, 0, maxHealth);
			delay = Mathf.Clamp01(delay - PlayerStats.speed * Time.deltaTime * 0.1f);
			if (!attacking) {
				anim.CrossFade("Idle", 1);
			} else {
				// Damage lands once 40% of the cooldown has passed, and only once per punch.
				if (!dealtDamage && delay <= 0.6f) {
					DealDamage();
				}
				if (delay <= 0) {
					attacking = false;
				}
			}
		}
	}
	
	void DealDamage () {
		dealtDamage = true;
		opponent.ReceiveDamage(PlayerStats.strength * 0.3f);
		StartCoroutine(Functions.ShakeCamera(0.2f, 0.02f));
	}
	
	public void ReceiveDamage (float damage) {
		if (attacking) {
			attacking = false;
			// A hit cancels the player's punch, and dealtDamage is set so the cancelled punch
			// never lands.
			dealtDamage = true;
			delay = 0;
		}
		damage *= 1 - PlayerStats.skill / 200.0f;
		health = Mathf.Clamp(health - damage, 0, maxHealth);
		Object.Destroy(Object.Instantiate(particles, transform.position + Vector3.up, Quaternion.identity), 5);
		Functions.PlaySound(hitSound, 0.1f);
		if (health <= 0) {
			// This lowers the profile stat itself, the same value that UpdateDisplay shows and
			// Save writes.
			PlayerStats.energy--;
			recovered = false;
			recover = 0;
			downFor = 0;
			if (PlayerStats.energy > 0) {
				down = Random.Range(2, 9);
			} else {
				down = 10;
			}
			anim["KO"].speed = PlayerStats.speed * 0.1f;
			anim.Play("KO");
			// Faster boxers get up sooner: speed 10 waits 2 seconds, and speed 20 or more waits
			// the minimum of 1.
			delayKO = Mathf.Clamp(3 - PlayerStats.speed * 0.1f, 1, 3);
		} else {
			anim["Hit"].speed = PlayerStats.speed * 0.1f;
			anim.Play("Hit");
		}
	}
	
	void Punch (bool withLeft) {
		// A punch is refused while cooling down, mid-punch, or when either boxer is down or this
		// one is still in the KO animation.
		if (delay > 0 || attacking || opponent.down > 0 || down > 0 || delayKO > 0) { return; }
		if (withLeft) {
			anim["PunchLeft"].speed = PlayerStats.speed * 0.1f;
			anim["PunchLeft"].time = 0;
			anim.Play("PunchLeft");
		} else {
			anim["PunchRight"].speed = PlayerStats.speed * 0.1f;
			anim["PunchRight"].time = 0;
			anim.Play("PunchRight");
		}
		attacking = true;
		dealtDamage = false;
		delay = 1;
	}
	
	void Win () {
		anim["Win"].speed = PlayerStats.speed * 0.1f;
		anim.Play("Win");
	}
	
	void Lose () {
		anim["Lose"].speed = PlayerStats.speed * 0.1f;
		anim.Play("Lose");
	}
	
	void Walk () {
		anim["Walk"].speed = PlayerStats.speed * 0.1f;
		anim.Play("Walk");
	}
}
