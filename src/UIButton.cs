/*
 * Extends UIButtonColor so that a button counts as enabled only when its collider exists and is
 * enabled. Otherwise it suppresses hover and press colour changes and tints the target with
 * disabledColor.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button")]
public class UIButton : UIButtonColor
{
    protected override void OnEnable()
    {
        if (this.isEnabled)
        {
            base.OnEnable();
            return;
        }
        // A disabled button snaps straight to disabledColor instead of running the base OnEnable.
        this.UpdateColor(false, true);
    }

    public override void OnHover(bool isOver)
    {
        if (this.isEnabled)
        {
            base.OnHover(isOver);
        }
    }

    public override void OnPress(bool isPressed)
    {
        if (this.isEnabled)
        {
            base.OnPress(isPressed);
        }
    }

    public bool isEnabled
    {
        get
        {
            Collider component = base.collider;
            return component && component.enabled;
        }
        set
        {
            Collider component = base.collider;
            if (!component)
            {
                return;
            }
            // Only a real change updates the colour, tweened over 0.15 seconds; without a collider
            // the setter does nothing.
            if (component.enabled != value)
            {
                component.enabled = value;
                this.UpdateColor(value, false);
            }
        }
    }

    public void UpdateColor(bool shouldBeEnabled, bool immediate)
    {
        if (this.tweenTarget)
        {
            // Runs Init once, guarded by the shared mStarted flag, if the base has not started
            // yet, before defaultColor is read.
            if (!this.mStarted)
            {
                this.mStarted = true;
                this.Init();
            }
            Color color = shouldBeEnabled ? this.defaultColor : this.disabledColor;
            TweenColor tweenColor = TweenColor.Begin(this.tweenTarget, 0.15f, color);
            // Immediate mode sets the final colour at once and disables the tween.
            if (immediate)
            {
                tweenColor.color = color;
                tweenColor.enabled = false;
            }
        }
    }

    public Color disabledColor = Color.grey;
}
