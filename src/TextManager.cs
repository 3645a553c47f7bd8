/*
 * Shows, replaces and clears a GUIText message with an iTween transition picked by the transitions
 * field: a fade, an instant show or hide, or a slide between an off-screen coordinate and a
 * resting position. Start records the resting position and, when startClear is set, parks the text
 * hidden or off-screen. FlashText plays the exit, swaps the message after 0.25 seconds, plays a
 * 0.75 second entrance and, for a positive duration, schedules a later exit. ClearText plays only
 * the exit, and SetY moves the resting position. Every tween ignores time scale.
 */
using UnityEngine;

public class TextManager : MyMono
{
    /// <summary>
    /// When set, FlashText returns early if the same message is already visible, so repeated calls
    /// do not restart the animation.
    /// </summary>
    public bool stableText;

    /// <summary>
    /// Resting position captured in Start and changed only by SetY; slide entrances return to its x
    /// or y.
    /// </summary>
    private Vector3 defaultPosition;

    public SoundManager soundManager;

    public bool startClear = true;

    /// <summary>
    /// Easing for the slide tweens only; the fades do not pass it.
    /// </summary>
    public iTween.EaseType transitionType = iTween.EaseType.easeOutExpo;

    public TransitionType transitions = TransitionType.SPRING_FROM_UP;

    /// <summary>
    /// Callback that FlashText invokes just before setting the new message: after the 0.25 second
    /// exit, or at once for NONE.
    /// </summary>
    public delegate void OnHideWhenFlash();

    public enum TransitionType
    {
        FADE_IN_OUT = 0,
        SPRING_FROM_UP = 1,
        SPRING_FROM_LEFT = 2,
        SPRING_FROM_RIGHT = 3,
        NONE = 4,
        /// <summary>
        /// MOVE_FROM_RIGHT exits to the left like SPRING_FROM_LEFT but re-enters from the right, so
        /// the text crosses the screen; MOVE_FROM_LEFT is the mirror case.
        /// </summary>
        MOVE_FROM_RIGHT = 5,
        SPRING_FROM_DOWN = 6,
        MOVE_FROM_LEFT = 7
    }

    private void Awake()
    {
        soundManager = Find<SoundManager>("soundFx");
    }

    public void SetY(float y)
    {
        Vector3 position = defaultPosition;
        position.y = y;
        defaultPosition = position;

        // ResetText hides and empties the text, so after SetY a message must be flashed again
        // before anything shows.
        ResetText();

        base.transform.position = defaultPosition;
    }

    private void Start()
    {
        // Read before any off-screen move below, so it holds the on-screen spot that later
        // entrances return to.
        defaultPosition = base.transform.position;

        if (startClear)
        {
            if (transitions == TransitionType.FADE_IN_OUT || transitions == TransitionType.NONE)
            {
                hide(base.gameObject);
            }
            else
            {
                // Off-screen targets in GUIText's 0 to 1 screen space: 1.1 is above the top, -0.1
                // below the bottom, -0.5 left of the screen and 1.5 right of it.
                var shift = 0f;
                string axis = "x";
                if (transitions == TransitionType.SPRING_FROM_UP)
                {
                    shift = 1.1f;
                    axis = "y";
                }
                else if (transitions == TransitionType.SPRING_FROM_DOWN)
                {
                    shift = -0.1f;
                    axis = "y";
                }
                else if (transitions == TransitionType.SPRING_FROM_LEFT || transitions == TransitionType.MOVE_FROM_RIGHT)
                {
                    shift = -0.5f;
                }
                else if (transitions == TransitionType.SPRING_FROM_RIGHT || transitions == TransitionType.MOVE_FROM_LEFT)
                {
                    shift = 1.5f;
                }

                // A time of 0 puts the text at the off-screen coordinate at once, with no visible
                // slide.
                iTween.MoveTo(base.gameObject, iTween.Hash(axis, shift, "time", 0f, "ignoretimescale", true));
            }
        }
    }

    public void ResetText()
    {
        hide(base.gameObject);

        base.guiText.text = null;
    }

    public void ClearText()
    {
        // Stops a running entrance or a pending timed exit, so neither can pull the text back
        // while this exit plays.
        iTween.Stop(base.gameObject);

        if (transitions == TransitionType.NONE)
        {
            hide(base.gameObject);
        }
        else if (transitions == TransitionType.FADE_IN_OUT)
        {
            iTween.FadeTo(base.gameObject, iTween.Hash("alpha", 0f, "time", 0.25f, "ignoretimescale", true));
        }
        else
        {
            // Same exit coordinates as Start, but animated over 0.25 seconds with the chosen
            // easing.
            var shift = 0f;
            string axis = "x";
            if (transitions == TransitionType.SPRING_FROM_UP)
            {
                shift = 1.1f;
                axis = "y";
            }
            else if (transitions == TransitionType.SPRING_FROM_DOWN)
            {
                shift = -0.1f;
                axis = "y";
            }
            else if (transitions == TransitionType.SPRING_FROM_LEFT || transitions == TransitionType.MOVE_FROM_RIGHT)
            {
                shift = -0.5f;
            }
            else if (transitions == TransitionType.SPRING_FROM_RIGHT || transitions == TransitionType.MOVE_FROM_LEFT)
            {
                shift = 1.5f;
            }

            iTween.MoveTo(base.gameObject, iTween.Hash(axis, shift, "time", 0.25f, "easetype", transitionType, "ignoretimescale", true));
        }
    }

    /// <summary>
    /// A null message keeps the current text and only replays the transition.
    /// </summary>
    public void ShowText(float duration = -1)
    {
        FlashText(null, duration, null);
    }

    public void FlashText(string message = null, float duration = -1)
    {
        FlashText(message, duration, null);
    }

    /// <summary>
    /// A duration of zero or less leaves the message up until the next call; a positive one
    /// schedules an exit that many seconds after the entrance starts.
    /// </summary>
    public void FlashText(string message, float duration, OnHideWhenFlash onHide)
    {
        // A null message never matches here, so replaying the current text with ShowText always
        // animates.
        if (stableText && base.guiText.text != null && base.guiText.text.Equals(message) && visible())
        {
            return;
        }

        iTween.Stop(base.gameObject);

        if (transitions == TransitionType.NONE)
        {
            if (onHide != null)
            {
                onHide.Invoke();
            }

            if (message != null)
            {
                base.guiText.text = message;
            }

            show(base.gameObject);
        }
        else if (transitions == TransitionType.FADE_IN_OUT)
        {
            // The delayed callback waits exactly as long as this fade-out, so the text is swapped
            // while invisible.
            iTween.FadeTo(base.gameObject, iTween.Hash("alpha", 0f, "time", 0.25f, "ignoretimescale", true));

            delay(0.25f, true, delegate
            {
                if (onHide != null)
                {
                    onHide.Invoke();
                }

                if (message != null)
                {
                    base.guiText.text = message;
                }

                iTween.FadeTo(base.gameObject, iTween.Hash("alpha", 1f, "time", 0.75f, "ignoretimescale", true));

                if (duration > 0)
                {
                    // Example: with duration 2 the fade-out starts 2 seconds after the fade-in
                    // begins and ends at 2.25 seconds.
                    iTween.FadeTo(base.gameObject, iTween.Hash("alpha", 0f, "time", 0.25f, "delay", duration, "ignoretimescale", true));
                }
            });
        }
        else
        {
            var shift = 0f;
            string axis = "x";
            // Resting coordinate on the animated axis, read from defaultPosition at call time so a
            // SetY call is honoured.
            var defaultShift = 0f;
            if (transitions == TransitionType.SPRING_FROM_UP)
            {
                shift = 1.1f;
                axis = "y";
                defaultShift = defaultPosition.y;
            }
            else if (transitions == TransitionType.SPRING_FROM_DOWN)
            {
                shift = -0.1f;
                axis = "y";
                defaultShift = defaultPosition.y;
            }
            else if (transitions == TransitionType.SPRING_FROM_LEFT || transitions == TransitionType.MOVE_FROM_RIGHT)
            {
                shift = -0.5f;
                defaultShift = defaultPosition.x;
            }
            else if (transitions == TransitionType.SPRING_FROM_RIGHT || transitions == TransitionType.MOVE_FROM_LEFT)
            {
                shift = 1.5f;
                defaultShift = defaultPosition.x;
            }

            iTween.MoveTo(base.gameObject, iTween.Hash(axis, shift, "time", 0.25f, "easetype", transitionType, "ignoretimescale", true));

            delay(0.25f, true, delegate
            {
                if (onHide != null)
                {
                    onHide.Invoke();
                }

                if (message != null)
                {
                    base.guiText.text = message;
                }

                // Jump to the opposite side before the entrance: MOVE_FROM_RIGHT exited to x =
                // -0.5, is set to x = 1.5 here, then moves to the resting x.
                if (transitions == TransitionType.MOVE_FROM_RIGHT)
                {
                    Vector3 position = base.gameObject.transform.position;
                    position.x = 1.5f;
                    base.gameObject.transform.position = position;
                }
                else if (transitions == TransitionType.MOVE_FROM_LEFT)
                {
                    Vector3 position = base.gameObject.transform.position;
                    position.x = -0.5f;
                    base.gameObject.transform.position = position;
                }

                iTween.MoveTo(base.gameObject, iTween.Hash(axis, defaultShift, "time", 0.75f, "easetype", transitionType, "ignoretimescale", true));

                if (duration > 0)
                {
                    // The timed exit goes to the same shift as the first exit, back out the entry
                    // side for spring types, out the far side for move types.
                    iTween.MoveTo(base.gameObject, iTween.Hash(axis, shift, "time", 0.25f, "delay", duration, "easetype", transitionType, "ignoretimescale", true));
                }
            });
        }
    }
}
