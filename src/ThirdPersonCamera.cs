/*
 * Each frame eases the camera toward a fixed offset above and behind the controlled actor, and
 * eases its facing toward a fixed downward tilt, both at a rate set by m_smooth.
 */
using UnityEngine;

public class ThirdPersonCamera : MonoBehaviour 
{
	public float m_smooth = 3;		//카메라가 플레이여캐릭터를 쫓아가는 정도
	
	// Use this for initialization
	void Start ()
    {
		
	}
	
	
	// Update is called once per frame
	void Update ()
    {
        //플레이어의 위치를 구한다.
        Actor controlActor = ActorManager.Instance.GetControlActor();
        if (controlActor == null)
            return;
        Transform thePlayer = controlActor.transform;

        //카메라가 가야할 위치 = 타겟 + 오프셋
        Vector3 target = thePlayer.position + new Vector3(0, 17, -11.5f);
        // At 60 fps with m_smooth 3, it closes 5% of the remaining gap per frame.
        transform.position = Vector3.Lerp(transform.position, target, Time.deltaTime * m_smooth);

        target = new Vector3(0, -18, 14);
        transform.forward = Vector3.Lerp(transform.forward, target, Time.deltaTime * m_smooth);
	}
}
