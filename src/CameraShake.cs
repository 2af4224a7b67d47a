/*
 * Subscribes to "ShakeCamera" and, on the next Update, runs a 3-second coroutine that shears the
 * camera's projection each frame before restoring the automatic projection.
 */
using UnityEngine;
using System.Collections;

public class CameraShake : MonoBehaviour {

    Matrix4x4 originalProjection;
    bool bShake = false;

    void Start()
    {
        originalProjection = camera.projectionMatrix;
        Messenger.AddListener("ShakeCamera",ShakeCamera);
    }

    void Update()
    {
        if (bShake)
        {
            StartCoroutine(Shake());
            bShake = false;
            Debug.Log("TTTT");
        }
    }

    public void ShakeCamera()
    {
        bShake = true;
    }

    public IEnumerator Shake()
    {
        float gap = 3;

        float timer = Time.time;
        while( Time.time - timer <= gap )
        {
            Matrix4x4 mat = originalProjection;
            // Offsets are applied to the matrix captured in Start. An amplitude of 0.04 at 120 and
            // 150 rad/s gives periods of about 0.052 and 0.042 s.
            mat.m01 += Mathf.Sin(Time.time * 120.0f) * 0.04f;
            mat.m10 += Mathf.Sin(Time.time * 150.0f) * 0.04f;
            camera.projectionMatrix = mat;
            yield return 0;
        }
        camera.ResetProjectionMatrix();
    }
}
