/*
 * Replaces UnityEngine.Input under the same name: scripts in the global namespace that write Input
 * resolve to this class, and every query checks overRideNeeded. While that flag is set, keys and
 * mouse buttons report false, touches are cleared, the mouse sits at a fixed far point and the
 * current EventSystem is disabled. The snapshot fields are refreshed in this component's Update,
 * so an instance must be in the scene.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Input : MonoBehaviour
{
    /// <summary>
    /// The disabled EventSystem, kept so TurnOnUserInteraction can enable it again and make it
    /// current.
    /// </summary>
    static EventSystem last;
    public static Vector3 acceleration;
    public static Vector3 mousePosition;
    public static bool overRideNeeded; 
    public static Touch[] touches;
    public static bool multiTouchEnabled;
    public static bool simulateMouseWithTouches;
    public static DeviceOrientation deviceOrientation;
    
    
    static Vector3 outsite = new Vector3(-55555, 555555, 55555);

    void Awake()
    {
        multiTouchEnabled = UnityEngine.Input.multiTouchEnabled;
    }


    void Update()
    {
        mousePosition = UnityEngine.Input.mousePosition;
        deviceOrientation = UnityEngine.Input.deviceOrientation;
        acceleration = UnityEngine.Input.acceleration;
        // touchCount and touches are copied once per Update, so scripts whose Update runs before
        // this one see last frame's values.
        if (overRideNeeded)
        {
            touchCount = 0;
            touches = null;
            mousePosition = outsite;   
        }
        else
        {
            touchCount = UnityEngine.Input.touchCount;
            touches = UnityEngine.Input.touches;
        }
    }

    /// <summary>
    /// Also disables the current EventSystem and remembers it, so UI clicks stop too. A second call
    /// finds no current system, since it is disabled, and keeps the one remembered.
    /// </summary>
    public static void  TurnOffUserInteraction()
	{
        if (EventSystem.current)
        {
            last = EventSystem.current;
        }
        if (last)
        {
            last.enabled = false;       
        }
        overRideNeeded = true;       
    }

    public static void  TurnOnUserInteraction()
	{
        // Restoring only after a real turn-off leaves EventSystem.current alone on repeated calls.
        if (overRideNeeded)
        {
            if (last != null)
            {
                last.enabled = true;
                EventSystem.current = last;
            }
        }
        overRideNeeded = false;
	}



    #region access 
    public static bool GetKeyUp(KeyCode key)
    {
        if (!overRideNeeded)
            return UnityEngine.Input.GetKeyUp(key);
        return false;
    }

    public static bool GetKey(KeyCode key)
    {
        if (!overRideNeeded)
            return UnityEngine.Input.GetKey(key);
        return false;
    }

    public static bool GetKeyDown(KeyCode key)
    {
        if (!overRideNeeded)
            return UnityEngine.Input.GetKeyDown(key);
        return false;
    }

    public static bool GetMouseButton(int key)
    {
        if (!overRideNeeded)
            return UnityEngine.Input.GetMouseButton(key);
        return false;
    }

    public static bool GetMouseButtonUp(int key)
    {
        if (!overRideNeeded)
            return UnityEngine.Input.GetMouseButtonUp(key);
        return false;
    }

    public static bool GetMouseButtonDown(int key)
    {
        if (!overRideNeeded)
            return UnityEngine.Input.GetMouseButtonDown(key);
        return false;
    }
    #endregion

    public static int touchCount = 0;
    
    /// <summary>
    /// Returns object representing status of a finger touch.
    /// </summary>
    public static Touch GetTouch(int i)
    {
        // While overridden, a default Touch is returned. Otherwise the call passes straight
        // through, and i must be below the live touch count.
        if (overRideNeeded)
            return new Touch();
        return UnityEngine.Input.GetTouch(i);
    }
    
}
