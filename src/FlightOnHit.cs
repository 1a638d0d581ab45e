using UnityEngine;

/// <summary>
/// Destroys the craft when it strikes terrain while terrainHitDestroy is set; HeliController sets it
/// at speed 5 and above.
/// </summary>
public class FlightOnHit : MonoBehaviour {
	
	public bool terrainHitDestroy;
	
	void OnCollisionEnter (Collision col) {
		if (terrainHitDestroy && col.collider.tag == "Terrain") {
			DamageManager damage = GetComponent<DamageManager>();
			damage.ApplyDamage(damage.hitPoints, col.gameObject);
		}
	}
}
