/*
 * A screen-space marker pointing at a wave's spawn point. Each frame it pulses its scale between 1
 * and 1.3 and projects wave.pointResp to the screen. It then keeps the marker inside screen
 * margins and turns the child "Arrow" toward the projected point. Type chooses which axis gets an
 * extra inward shift. The references are found on the first Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class MarcerWave : MonoBehaviour {
    public enum Type
    {
        x,
        y
    }
    public Type type;
    lvl lvl; 
    int indexPath;
   
    RectTransform arrow;
    Transform target;
    Camera MainCamera;
    public Wave wave;
    float scale = 1;
    bool up = true;

    void Found()
    {
        arrow = gameObject.transform.Find("Arrow").GetComponent<RectTransform>();
        target = wave.pointResp.transform;
        MainCamera = FindObjectOfType<Camera>();
    }

    void Update()
    {
        if (up == true)
        {
            // At 0.6 per second, one rise from 1 to 1.3 takes half a second.
            scale += Time.deltaTime * 0.6f;
            if (scale >= 1.3f)
            {
                up = false;
            }
        }
        if (up == false)
        {
            scale += -Time.deltaTime * 0.6f;
            if (scale <= 1)
            {
                up = true;
            }
        }
        transform.localScale = new Vector3(scale, scale,scale);

        // Found runs while arrow is null, so the lookups happen on the first frame; the camera is
        // whichever one FindObjectOfType returns.
        if (arrow == null)
        {
            Found();
        }
        Vector3 view = MainCamera.WorldToScreenPoint(target.position);
        float valueX = 0;
        float valueY = 0;
        if (type == Type.x)
        {
            // For Type.x, x is shifted left by a tenth of the width and kept between W/10 and
            // W-W/10. With W=1000: 500 gives 400, 150 gives 100, and 1200 gives 900. The tenths
            // use integer division.
            if (view.x < Screen.width)
            {
                if (view.x - Screen.width / 10 < Screen.width / 10)
                {
                    valueX = Screen.width / 10;
                }
                else
                {
                    valueX = view.x - Screen.width / 10;
                }
            }
            else
            {
                valueX = Screen.width - Screen.width / 10;
            }
            // y is not shifted but is kept between H/4 and H-H/5. With H=800: 100 gives 200, 500
            // stays 500, and 700 gives 640.
            if (view.y + Screen.height / 5 < Screen.height)
            {
                if (view.y - Screen.height / 4 < 0)
                {
                    valueY = Screen.height / 4;
                }
                else
                {
                    valueY = view.y;
                }
            }
            else
            {
                valueY = Screen.height - Screen.height / 5;
            }

        }

        // Type.y mirrors this: x is kept unshifted between W/10 and W-W/10, while y is shifted
        // down by H/5 with a floor of H/4. With H=800, 500 gives 340.
        if (type == Type.y)
        {
            if (view.x + Screen.width / 10 < Screen.width)
            {
                if (view.x - Screen.width / 10 < 0)
                {
                    valueX = Screen.width / 10;
                }
                else
                {
                    valueX = view.x;
                }
            }
            else
            {
                valueX = Screen.width - Screen.width / 10;
            }

            if (view.y < Screen.height)
            {
                if (view.y - Screen.height / 5 < Screen.height / 4)
                {
                    valueY = Screen.height / 4;
                }
                else
                {
                    valueY = view.y - Screen.height / 5;
                }
            }
            else
            {
                valueY = Screen.height - Screen.height / 5;
            }
        }
        transform.position = new Vector2(valueX, valueY);
        // Vector2.Angle is unsigned (0 to 180), so the comparison mirrors the angle when the
        // target is below the arrow; both branches subtract 90.
        float angle = Vector2.Angle(Vector2.right, view - arrow.position);
        if (arrow.position.y < view.y)
        {
            arrow.eulerAngles = new Vector3(0, 0, angle - 90);
        }
        else
        {
            arrow.eulerAngles = new Vector3(0, 0, -angle - 90);
        }
    }
}
