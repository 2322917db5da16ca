/*
 * Zooms the camera chosen by activeCam while exactly two touches are down, driven by how much the
 * finger spread changed since the previous frame; other touch counts leave the camera alone.
 */
using UnityEngine;

public class PinchZoom : MonoBehaviour
{
		public Camera[] cameras;
		public int activeCam = 0;
		public float perspectiveZoomSpeed = 0.5f;        
		public float orthoZoomSpeed = 0.5f;        
		// Update is called once per frame
		private void Update()
		{
				if (Input.touchCount == 2) {
						Touch touchZero = Input.GetTouch (0);
						Touch touchOne = Input.GetTouch (1);
            
						// Subtracting deltaPosition recovers where each finger was on the previous
						// frame.
						Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
						Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
            
						float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
						float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;
            
						// Positive when fingers pinch together, which enlarges size or field of
						// view (zooms out); e.g. spread falling from 200 to 180 pixels gives 20.
						float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;
            
						if (cameras[activeCam].orthographic) {
								cameras [activeCam].orthographicSize += deltaMagnitudeDiff * orthoZoomSpeed;							
								// The floor of 0.1 keeps orthographic size positive.
								cameras [activeCam].orthographicSize = Mathf.Max (cameras [activeCam].orthographicSize, 0.1f);
								
						} else {
								cameras [activeCam].fieldOfView += deltaMagnitudeDiff * perspectiveZoomSpeed;
         			// Perspective zoom is held between 30 and 70 degrees.
         			cameras[activeCam].fieldOfView = Mathf.Clamp(cameras[activeCam].fieldOfView, 30f, 70f);
						}
				}
		}
}
