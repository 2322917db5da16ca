using UnityEngine;

/// <summary>
/// The farm game's state on the object named "Camera": turns the touch controls into pedals, wheel
/// and direction each frame, and keeps the score.
/// </summary>
public class gGame : MonoBehaviour {

	public GameObject player;

	public RepeatButtonControl rpedal;
	public RepeatButtonControl lpedal;
	public JoystickControl wheel;
	public ButtonControl direction;

	public float m_rpedal;
	public float m_lpedal;
	public float m_wheel;
	// Forward at the start; each press of the direction button turns it over.
	public bool m_moveUp = true;

	public int score;

	void Update () {
		m_rpedal = rpedal.isPressed ? 1 : 0;
		m_lpedal = lpedal.isPressed ? 1 : 0;
		m_wheel = wheel.joyPosition.x;
		if (direction.isPressed)
		{
			m_moveUp = !m_moveUp;
		}
	}

	public void AddScore (int points) {
		score += points;
	}
}
