/*
 * Converts between design coordinates (origin top-left, y down, in pixels) and engine coordinates
 * centred on the screen with y up. Portrait mode centres on the fixed 480x800 design size, while
 * other modes centre on the clip size stored by Reinit, which must run before those conversions.
 * The per-axis functions stay in pixels, so callers divide by 100 to reach engine units, since 100
 * design pixels make one unit. UnityVecToFlash instead multiplies by 100 first.
 */
using UnityEngine;

public class CoordinateSystem : MonoBehaviour
{
  

    //Cooordinate Base
    //Portrait Design Width 480
    public static float Unity_DesignWidth = 4.8f;
    public static float Unity_DesignHeight = 8.0f;
    public static float Flash_DesignWidth = 480;
    public static float Flash_DesignHeight = 800;
    public static float XRatio = 1;
    public static float YRatio = 1;

    public static float Unity_Clip_Width;
    public static float Unity_Clip_Height;
    public static float Flash_Clip_width;
    public static float Flash_Clip_height;

    public static void Reinit(float ClipW, float ClipH)
    {
        Flash_Clip_width = ClipW;
        Flash_Clip_height = ClipH;

        // Example: a clip 800 wide gives 8 engine units.
        Unity_Clip_Width = Flash_Clip_width / 100f;
        Unity_Clip_Height = Flash_Clip_height / 100f;
    }

    public static float getRealPos(float designPos)
    {
        return designPos / 100f;
    }

    //从Flash坐标转换成Unity坐标
    public static float FlashXToUnityX(float x)
    {
        if (GameData.ScreenMode == GameConfig.PORTRAIR)
        {
            return x - Flash_DesignWidth / 2;
        }
        else
        {
            return x - Flash_Clip_width / 2;
        }
    }
    public static float FlashYToUnityY(float y)
    {
        if (GameData.ScreenMode == GameConfig.PORTRAIR)
        {
            // Example: in portrait, y=0 at the top gives 400 and y=800 gives -400.
            return -y + Flash_DesignHeight / 2;
        }
        else
        {
            return -y + Flash_Clip_height / 2;
        }

    }

    //从Unity坐标转换成Flash坐标
    public static float UnityXToFlashX(float x)
    {
        if (GameData.ScreenMode == GameConfig.PORTRAIR)
        {
            return x + Flash_DesignWidth / 2;
        }
        else
        {
            return x + Flash_Clip_width / 2;
        }
    }
    public static float UnityYToFlashY(float y)
    {
        if (GameData.ScreenMode == GameConfig.PORTRAIR)
        {
            return Flash_DesignHeight / 2 - y;
        }
        else
        {
            return Flash_Clip_height / 2 - y;
        }
    }

    public static Vector3 UnityVecToFlash(Vector3 pos)
    {
        // Example: engine (0,0) in portrait gives design (240,400), the screen centre.
        pos.x = UnityXToFlashX(pos.x * 100);
        pos.y = UnityYToFlashY(pos.y * 100);
        return pos;
    }


    public static float RotationFlashToUnity(float Rot)
    {
        // The sign flips to match the flipped y axis.
        return -Rot;
    }
}
