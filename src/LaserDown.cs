using UnityEngine;

// 레이저 출력용 스크립트.. 카메라가 보고 있는 위치를 출력해본다
// 테스트용입니다

public class LaserDown : MonoBehaviour {
    LineRenderer line;
    
    void Start () {
        line = GetComponent<LineRenderer>();

        // Draws a one-unit line backward along the object's forward axis, set once at start.
        Ray laser = new Ray(transform.position, -transform.forward);
        line.SetPosition(0, laser.origin);
        line.SetPosition(1, laser.GetPoint(1f));
        line.enabled = true;
    }
    
    void Update () {
	}
}
