// Stands in for ProCamera2D's camera shake (Com.LuisPedroFonseca.ProCamera2D.ProCamera2DShake).
using System;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2DShake : MonoBehaviour
    {
        /// <summary>How long a shake is meant to last, in seconds.</summary>
        public float Duration = 0.5f;
        // The largest offset on each axis, in world units.
        const float Strength = 0.3f;

        bool shaking;
        Vector3 rest;
        float shakeTime;

        /// <summary>Offsets the camera back and forth around where it stands until StopShaking.</summary>
        public void Shake()
        {
            if (!shaking) rest = transform.localPosition;
            shaking = true;
            shakeTime = 0;
        }

        /// <summary>Puts the camera back where it stood before the shake.</summary>
        public void StopShaking()
        {
            if (!shaking) return;
            shaking = false;
            transform.localPosition = rest;
        }

        void LateUpdate()
        {
            if (!shaking) return;
            shakeTime += Time.deltaTime;
            transform.localPosition = rest + new Vector3(Strength * MathF.Sin(shakeTime * 97f), Strength * MathF.Cos(shakeTime * 71f), 0);
        }
    }
}
