/*
 * Rate-limits clicks per button. A button's first click is allowed and stamped, and later clicks
 * pass only after more than one second of real time since the last accepted click.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Runner
{
    public static class ButtonClickManager
    {
        static Dictionary<Button, float> buttons = new Dictionary<Button, float>();

        public static bool CheckButtonClickEnable(Button btn)
        {
            if (!buttons.ContainsKey(btn))
            {
                buttons.Add(btn, Time.realtimeSinceStartup);
                return true;
            }

            float lastTime = buttons[btn];
            // Rejected clicks keep the old stamp, so tapping during the lockout does not extend
            // it.
            if (Time.realtimeSinceStartup - lastTime > 1.0f)
            {
                buttons[btn] = Time.realtimeSinceStartup;
                return true;
            }
            return false;
        }
    }
}
