/*
 * Keeps the camera at a fixed height and depth while it eases horizontally toward a point offset
 * ahead of the target. The side of that offset follows the sign of the way value the player sets.
 * Following pauses while the target is left of x = -0.2.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    [SerializeField] private float speed;
    [SerializeField] private Transform target;
    private float way;
    private bool allowMove;
    private Vector3 offset = new Vector3(1.2f, 3.81f, -10f);

    public float Way
    {
        set
        {
            this.way = value;
        }
    }

    private void Awake()
    {
        if (!target) target = FindObjectOfType<PlayerControler>().transform;
        if (way < 0) transform.position = new Vector3(target.position.x - offset.x, offset.y, offset.z);
        else transform.position = new Vector3(target.position.x + offset.x, offset.y, offset.z);
    }

    private void Update()
    {
        EndChecks();
        if (target && allowMove)
        {
            Vector3 newPos;
            if (way < 0) newPos = new Vector3(target.position.x - offset.x, offset.y, offset.z);
            else newPos = new Vector3(target.position.x + offset.x, offset.y, offset.z);
            // Lerp with speed times deltaTime closes a fraction of the remaining gap each frame;
            // for example, speed 2 at 0.02 s covers 4% of it.
            transform.position = Vector3.Lerp(transform.position, newPos, speed * Time.deltaTime);
        }
    }

    private void EndChecks()
    {
        if (target.position.x < -0.2f)
        {
            allowMove = false;
            return;
        }
        allowMove = true;
    }
}
