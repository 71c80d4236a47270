/*
 * Drives the computer boxer in a fight from static stats filled in at opponent selection. Update
 * runs a fixed chain each frame: wait out the KO animation, count while down, end the game or
 * stand up, wait 1.5 seconds, then regenerate and throw random punches. Hits pass to
 * PlayerBoxer.ReceiveDamage, and the player's hits arrive through ReceiveDamage here.
 */
using UnityEngine; using System.Collections;
public class Opponent : MonoBehaviour {
	public static string characterName;
	public static int cardio, energy, skill, speed, strength, win, lose, fightIn;
	public static int hair, shorts, skin;
	[HideInInspector] public float down;
	public GameObject particles;
	public AudioClip hitSound;
	
	private float health, delay, maxHealth, startDelay, downFor, recover, delayKO;
	private bool attacking, dealtDamage, recovered;
	private Counter counter;
	private Animation anim;
	private PlayerBoxer player;
	
	void Start () {
		counter = GameObject.Find("Counter").GetComponent<Counter>();
		player = GameObject.Find("Player").GetComponent<PlayerBoxer>();
		anim = transform.Find("Boxer").GetComponent<Animation>();
		// Animation rate is speed times 0.1, so speed 10 plays at normal rate.
		anim["Idle"].speed = speed * 0.1f;
		anim.Play("Idle");
		health = energy;
		maxHealth = health;
	}
	
	void Update () {
		if (delayKO > 0) {
			delayKO -= Time.deltaTime;
			return;
		}
		if (down > 0) {
			down -= Time.deltaTime;
			downFor += Time.deltaTime;
			// The count shown is the whole seconds spent down, truncated.
			counter.Adjust((int) downFor);
			return;
		}
		if (energy <= 0 && !GameLogic.gameOver) {
			GameObject.Find("GameLogic").SendMessage("GameOver", true);
		} else {
			if (!recovered) {
				if (health < energy) {
					anim["GetUp"].speed = speed * 0.1f;
					anim.Play("GetUp");
					// energy was decremented by the knockdown, so health refills to a lower level
					// each time, while maxHealth stays at the starting value.
					health = energy;
				}
				recovered = true;
			}
		}
		if (recovered && recover < 1.5f) {
			recover += Time.deltaTime;
			return;
		}
		if (GameLogic.fighting) {
			health += cardio * Time.deltaTime * 0.1f;
			health = Mathf.Clamp(health, 0, maxHealth);
			// delay falls from 1 to 0 at speed × 0.1 per second; at speed 10 a punch lands after
			// 0.4 seconds and ends after 1.
			delay = Mathf.Clamp01(delay - speed * Time.deltaTime * 0.1f);
			// Once ready, each frame has a 1 in 5 chance to punch, with left or right chosen
			// evenly.
			if (delay <= 0 && Random.Range(0, 5) == 0) {
				Punch(Random.Range(0, 2) == 0);
			}
			if (!attacking) {
				anim.CrossFade("Idle", 1);
			} else {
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
		player.ReceiveDamage(strength * 0.3f);
		StartCoroutine(Functions.ShakeCamera(0.5f, 0.05f));
	}
	
	public void ReceiveDamage (float damage) {
		if (attacking) {
			attacking = false;
			dealtDamage = true;
			delay = 0;
		}
		// skill cuts damage proportionally: skill 50 takes 25% off.
		damage *= 1 - skill / 200.0f;
		health = Mathf.Clamp(health - damage, 0, maxHealth);
		Object.Destroy(Object.Instantiate(particles, transform.position + Vector3.up, Quaternion.identity), 5);
		Functions.PlaySound(hitSound, 0.1f);
		if (health <= 0) {
			energy--;
			recovered = false;
			recover = 0;
			downFor = 0;
			if (energy > 0) {
				// Integer Range excludes its top, so the count lasts 2 to 8 seconds; the final
				// knockdown lasts 10.
				down = Random.Range(2, 9);
			} else {
				down = 10;
			}
			anim["KO"].speed = speed * 0.1f;
			anim.Play("KO");
			delayKO = Mathf.Clamp(3 - speed * 0.1f, 1, 3);
		} else {
			anim["Hit"].speed = speed * 0.1f;
			anim.Play("Hit");
		}
	}
	
	void Punch (bool withLeft) {
		if (delay > 0 || attacking || player.down > 0 || down > 0 || delayKO > 0) { return; }
		if (withLeft) {
			anim["PunchLeft"].speed = speed * 0.1f;
			anim["PunchLeft"].time = 0;
			anim.Play("PunchLeft");
		} else {
			anim["PunchRight"].speed = speed * 0.1f;
			anim["PunchRight"].time = 0;
			anim.Play("PunchRight");
		}
		attacking = true;
		dealtDamage = false;
		delay = 1;
	}
	
	void Win () {
		anim["Win"].speed = speed * 0.1f;
		anim.Play("Win");
	}
	
	void Lose () {
		anim["Lose"].speed = speed * 0.1f;
		anim.Play("Lose");
	}
	
	void Walk () {
		anim["Walk"].speed = speed * 0.1f;
		anim.Play("Walk");
	}
}
