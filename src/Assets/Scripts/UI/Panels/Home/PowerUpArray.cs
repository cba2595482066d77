public class PowerUpArray
{
	// Index of each power-up button on the Home panel (btnPowerUps, txtPowerUpQuantities).
	public enum PowerUpArrayElement
	{
		/// <summary>
		/// Reordering shifts which button each value addresses, so add new values after
		/// RandomEffect.
		/// </summary>
		Bullet,
		Skill,
		PowerShoot,
		HyperDash,
		FinalDash,
		PetX2Exp,
		SlowWave,
		RandomEffect
	}
}
