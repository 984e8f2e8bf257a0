/*
 * Moves one parallax layer against the camera and recycles three background pieces so the view
 * never runs out of them. When the camera passes Previous or Next, the three references rotate,
 * and the piece that was left behind is moved one BGSize beyond the new Current.
 */
using UnityEngine;

public class CameraParallax : MonoBehaviour
{
	public float LayerSpeed;
	Transform CameraTransform;

	public GameObject Previous;
	public GameObject Current;
	public GameObject Next;

	float DeltaX;
	float LastCameraX;
	public float BGSize;

	int LeftIndex;
	int RightIndex;

	private float ViewZone = 10;

	void Start ()
	{
		CameraTransform = Camera.main.transform;
		LastCameraX = CameraTransform.position.x;
	}

	// Update is called once per frame
	void Update()
	{
		// Example: if the camera moves from x 4 to 6 with LayerSpeed 0.5, DeltaX is 2 and the
		// layer shifts 1 unit left.
		DeltaX = CameraTransform.position.x - LastCameraX;
		transform.position += Vector3.left * (DeltaX * LayerSpeed);

		LastCameraX = CameraTransform.position.x;

		if (CameraTransform.position.x < Previous.transform.position.x)
			ScrollLeft ();

		if (CameraTransform.position.x > Next.transform.position.x)
			ScrollRight ();
	}

	public void ScrollLeft()
	{
		GameObject temp = Next;
		Next = Current;
		Current = Previous;
		Previous = temp;

		Previous.transform.position = Current.transform.position - BGSize * Vector3.right;
	}	

	public void ScrollRight()
	{
		GameObject temp = Previous;
		Previous = Current;
		Current = Next;
		Next = temp;

		Next.transform.position = Current.transform.position + BGSize * Vector3.right;
	}
}
