/*
 * Moves an enemy toward the local origin each frame, plays its death, and returns it to a holder
 * for reuse. CheckDirection records which spawn point the enemy came from and shows the body
 * variant for the current environment. Update advances the enemy only while IsAlive is true and
 * the game is neither over nor paused. DeathAnimation either sinks the enemy with a tween or hides
 * its body and waits. Both paths end in ResetPosition, which clears IsAlive, reparents the enemy
 * and restores its starting state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class EnemyController : MonoBehaviour
{
	public float speed;
	
	public CharacterDirection characterDirection;

	public GameObject bloodParticle;
	public GameObject coinParticle;

	public Transform enemyDeadHolder;
	
	public GameObject body;
	/// <summary>
	/// Read from the body's Animator in Start; Update restores it each frame, or divides it by 6 in
	/// slow motion.
	/// </summary>
	float originalAnimationSpeed;

	public ImpactParticleController impactParticleController;
	/// <summary>
	/// Local position captured in Start and restored by ResetPosition.
	/// </summary>
	Vector3 initialPosition;

	public GameObject enemyDesert;
	public GameObject enemyUrban;
	public GameObject enemyVigan;
	public GameObject enemyKubo;

	bool isAlive;
	public bool IsAlive { get { return isAlive; } set { isAlive = value; } }

	void Start()
	{
		originalAnimationSpeed = body.GetComponent<Animator>().speed;

		initialPosition = transform.localPosition;
	}

	/// <summary>
	/// An unrecognised name leaves characterDirection unchanged, but a body is still selected.
	/// </summary>
	public void CheckDirection(string spawnPointName)
	{
		switch (spawnPointName)
		{
			case "SpawnPointLeft":
				characterDirection = CharacterDirection.LEFT;
				break;
			case "SpawnPointRight":
				characterDirection = CharacterDirection.RIGHT;
				break;
			case "SpawnPointUp":
				characterDirection = CharacterDirection.UP;
				break;
			case "SpawnPointDown":
				characterDirection = CharacterDirection.DOWN;
				break;
		}

		SetRandomBody();
	}

	/// <summary>
	/// Picks the body by environment rather than at random; all four variants are hidden first so
	/// only one shows, and an unlisted environment keeps the previous body.
	/// </summary>
	public void SetRandomBody()
	{
		enemyDesert.SetActive(false);
		enemyVigan.SetActive(false);
		enemyUrban.SetActive(false);
        enemyKubo.SetActive(false);

        switch (EnvironmentController.Instance.gameEnvironment)
		{
			case GameEnvironment.Desert:
				body = enemyDesert;
				break;
			case GameEnvironment.Vigan:
				body = enemyVigan;
				break;
			case GameEnvironment.Urban:
				body = enemyUrban;
				break;
			case GameEnvironment.Kubo:
				body = enemyKubo;
				break;
		}

		body.SetActive(true);
	}

	void Update()
	{
		if (!IsAlive || GameplayManager.IsGameOver || GameplayManager.IsPaused)
		{
			return;
		}

		if (!body.activeSelf)
		{
			body.SetActive(true);
		}

		// Distance moved this frame, e.g. speed 3 at deltaTime 0.02 gives 0.06 units, or 0.01 in
		// slow motion.
		float multiplier = speed * Time.deltaTime;
		if (GameCore.IsSlowMotion)
		{
			multiplier = speed * Time.deltaTime / 6;
			body.GetComponent<Animator>().speed = originalAnimationSpeed / 6;
		}
		else
		{
			body.GetComponent<Animator>().speed = originalAnimationSpeed;
		}

		if (GameplayManager.IsTutorial)
		{
			// In the tutorial the enemy halts once within 1.4 units of the origin.
			float dist = Vector3.Distance(transform.localPosition, new Vector3(0, 0, 0));
			if (dist < 1.4f)
			{
				return;
			}
		}
		// Height is pinned at 0.674 on both ends, so movement stays horizontal and MoveTowards
		// never overshoots the origin.
		transform.localPosition = Vector3.MoveTowards (new Vector3(transform.localPosition.x, 0.674f, transform.localPosition.z), new Vector3(0, 0.674f, 0), multiplier);
	}

	public void DeathAnimation()
	{
		impactParticleController.ShowDeathParticle();

		// rand is 0 to 9, so values 0 to 3 choose sinking four times in ten.
		int rand = Random.Range(0, 10);
		Vector3 randomPosition = new Vector3(transform.localPosition.x + Random.Range(-2f, 2f), transform.localPosition.y, transform.localPosition.z + Random.Range(-2f, 2f));

		if (rand <= 3)
		{
			Sink();
		}
		else
		{
			StartCoroutine(DelayRemove());
			body.SetActive(false);
		}

		// The integer Range excludes its maximum, so this is 1 or 2.
		int deathAnimation = Random.Range(1, 3);

		if (enemyDesert.activeSelf)
		{
			enemyDesert.GetComponent<Animator>().SetBool("isDead", true);
			enemyDesert.GetComponent<Animator>().SetInteger("deathAnimation", deathAnimation);
		}
		else if (enemyVigan.activeSelf)
		{
			enemyVigan.GetComponent<Animator>().SetBool("isDead", true);
			enemyVigan.GetComponent<Animator>().SetInteger("deathAnimation", deathAnimation);
		}
		else if (enemyUrban.activeSelf)
		{
			enemyUrban.GetComponent<Animator>().SetBool("isDead", true);
			enemyUrban.GetComponent<Animator>().SetInteger("deathAnimation", deathAnimation);
		}
        else if (enemyKubo.activeSelf)
        {
            enemyKubo.GetComponent<Animator>().SetBool("isDead", true);
            enemyKubo.GetComponent<Animator>().SetInteger("deathAnimation", deathAnimation);
        }
    }

	IEnumerator DelayRemove()
	{
		// Gives effects time to play before the enemy is recycled.
		yield return new WaitForSeconds (4);
		ResetPosition();
	}

	void Sink()
	{
		// After a 1.5 s delay the enemy drops 0.624 units over 1 s, then resets.
		transform.DOLocalMoveY(transform.localPosition.y - 0.624f, 1).OnComplete(OnCompleteSink).SetDelay(1.5f);
	}

	void OnCompleteSink()
	{
		ResetPosition();
	}

	public void ResetPosition()
	{
		IsAlive = false;
		// Passing false keeps local values, so the next line places it at its initial local
		// position inside the holder.
		transform.SetParent(enemyDeadHolder, false);
		transform.localPosition = initialPosition;
		body.SetActive(true);

		transform.GetComponent<Rigidbody>().isKinematic = true;

		// Clears the death flags so a reused enemy starts from its normal animation.
		if (enemyDesert.activeSelf)
		{
			enemyDesert.GetComponent<Animator>().SetBool("isDead", false);
			enemyDesert.GetComponent<Animator>().SetInteger("deathAnimation", 0);
		}
		else if (enemyVigan.activeSelf)
		{
			enemyVigan.GetComponent<Animator>().SetBool("isDead", false);
			enemyVigan.GetComponent<Animator>().SetInteger("deathAnimation", 0);
		}
		else if (enemyUrban.activeSelf)
		{
			enemyUrban.GetComponent<Animator>().SetBool("isDead", false);
			enemyUrban.GetComponent<Animator>().SetInteger("deathAnimation", 0);
		}
        else if (enemyKubo.activeSelf)
        {
            enemyKubo.GetComponent<Animator>().SetBool("isDead", false);
            enemyKubo.GetComponent<Animator>().SetInteger("deathAnimation", 0);
        }
    }
}
