using UnityEngine;

/// <summary>
/// Hit points of the craft. Damage to zero shows the scene's game over and destroys the craft.
/// </summary>
public class DamageManager : MonoBehaviour {
	
	public int hitPoints = 1000;
	
	public void ApplyDamage (int damage, GameObject attacker) {
		hitPoints -= damage;
		if (hitPoints <= 0) {
			hitPoints = 0;
			((Pause)FindObjectOfType(typeof(Pause))).GameOver();
			Destroy(gameObject);
		}
	}
}
