// Stands in for the XftWeapon sword-trail effect (XftWeapon.XWeaponTrail): whether the trail is on and how far it has faded.
using UnityEngine;

namespace XftWeapon
{
    public class XWeaponTrail : MonoBehaviour
    {
        public Color MyColor = Color.white;
        public Transform PointStart;
        public Transform PointEnd;

        // fade: 1 while the trail shows, down to 0 once it has faded out.
        float fade, fadeTime;
        bool fading;

        /// <summary>Readies the trail from its points and colour, on or off.</summary>
        public void Init(bool activate = true)
        {
            if (activate) Activate();
            else Deactivate();
        }

        public void Activate()
        {
            fading = false;
            fade = 1;
            gameObject.SetActive(true);
        }

        public void Deactivate()
        {
            fading = false;
            fade = 0;
            gameObject.SetActive(false);
        }

        /// <summary>Starts fading out over fadeTime seconds; the trail switches off when the fade ends.</summary>
        public void StopSmoothly(float fadeTime)
        {
            this.fadeTime = fadeTime;
            fading = true;
        }

        /// <summary>One frame of the fade.</summary>
        public void UpdateFade()
        {
            if (!fading) return;
            fade = fadeTime > 0 ? fade - Time.deltaTime / fadeTime : 0;
            if (fade <= 0) Deactivate();
        }

        void Update() => UpdateFade();
    }
}
