/*
 * Each frame shows the car's speed as text, tracks the highest speed reached and fills a bar.
 */
using UnityEngine;
public class SpeedDisplay : MonoBehaviour
{
	private Drivetrain drivetrain;
	public TextMesh speedDisplay;
	public TextMesh rpmDisplay;
	public Material speedBarMaterial;
	private float maxSpeed;
	public int achievedMaxSpeed;
	public void Init(Drivetrain dt)
	{
		this.drivetrain = dt;
		this.maxSpeed = dt.veloLimit * 2f * 3.6f;
	}
	private void Update()
	{
		int displaySpeed = this.drivetrain.GetDisplaySpeed();
		if (displaySpeed > this.achievedMaxSpeed)
		{
			this.achievedMaxSpeed = displaySpeed;
		}
		// The bar uses an ease-out fill scaled by 0.99: at half of maxSpeed, 1 − 0.5² = 0.75,
		// giving 0.7425.
		this.speedBarMaterial.SetFloat("_Progress", (1f - (1f - displaySpeed / this.maxSpeed) * (1f - displaySpeed / this.maxSpeed)) * 0.99f);
		this.speedDisplay.text = displaySpeed.ToString() + " kmh";
	}
}
