// Stand-in for Unity's Camera: Camera.main by tag, and one simple projection (100 pixels a world unit, screen centre at the camera, rays along its forward).
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        const float PixelsPerUnit = 100f;

        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (var go in Engine.objects)
                    if (go.tag == "MainCamera" && !go.destroyed && go.activeInHierarchy && !go.IsAsset)
                        foreach (var c in go.components)
                            if (c is Camera cam && cam.enabled)
                                return cam;
                return null;
            }
        }

        /// <summary>x and y in pixels (the camera at the screen centre), z the depth along forward.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var t = transform;
            var d = position - t.position;
            return new Vector3(Screen.width / 2f + Vector3.Dot(d, t.right) * PixelsPerUnit,
                Screen.height / 2f + Vector3.Dot(d, t.up) * PixelsPerUnit,
                Vector3.Dot(d, t.forward));
        }

        /// <summary>From the camera's plane through the screen point, along the camera's forward.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            var t = transform;
            var origin = t.position + t.right * ((position.x - Screen.width / 2f) / PixelsPerUnit)
                + t.up * ((position.y - Screen.height / 2f) / PixelsPerUnit);
            return new Ray(origin, t.forward);
        }
    }
}
