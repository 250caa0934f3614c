/*
 * Rotates a prop by m_RotationAmount from its current local Euler angles, then calls done.
 * DoAction cancels any running rotation, returns at once for a zero amount or non-positive
 * duration, and otherwise starts DoRotate. That coroutine waits until GUtility.IsProcessing is
 * false before reading the start rotation.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

// 소품이 회전하는 동작
// 주의 : Collider가 달려 있는 경우 -90,0,0 등 -자릿수의 치수는 작동하지 않음

public partial class PropsActionRotate : MonoBehaviour {
    public Vector3 m_RotationAmount;
    public enum EDurationType {
        TIME,
        ANGLE_SPEED
    }

    public EDurationType m_DurationType;
    public float m_Duration = 2.0f;

    public void DoAction(string commandTarget, UnityAction done) {
        StopAllCoroutines();

        // The non-positive check also keeps the divisions in DoRotate from dividing by zero.
        if (m_RotationAmount == Vector3.zero || m_Duration <= 0f) {
            if (done != null) {
                done.Invoke();
            }
            return;
        }
        StartCoroutine(DoRotate(done));
    }

    private IEnumerator DoRotate(UnityAction done) {
        while (GUtility.IsProcessing) {
            yield return null;
        }

        float speed = 0;

        if (m_DurationType == EDurationType.TIME) {
            speed = m_Duration;
        } else {
            // In ANGLE_SPEED mode m_Duration acts as degrees per second and speed becomes seconds.
            // For example, (0, 180, 0) at 90 takes 2 s.
            speed = Mathf.Max(Mathf.Abs(m_RotationAmount.x), Mathf.Abs(m_RotationAmount.y), Mathf.Abs(m_RotationAmount.z)) / m_Duration;
        }

        Vector3 startRotation = transform.localEulerAngles;
        Vector3 endRotation = startRotation + m_RotationAmount;

        float elapsed = 0;
        while (elapsed < speed) {

            elapsed += Time.deltaTime;
            // Interpolates the Euler angles from the start rotation at a steady rate, so large
            // turns keep their direction.
            transform.localRotation = Quaternion.Euler(Vector3.Lerp(startRotation, endRotation, elapsed / speed));
            yield return null;
        }
        // The C# remainder keeps the sign: 450 becomes 90 and -450 becomes -90.
        endRotation.x %= 360f;
        endRotation.y %= 360f;
        endRotation.z %= 360f;
        transform.localRotation = Quaternion.Euler(endRotation);

        if (done != null) {
            done.Invoke();
        }
    }
}
