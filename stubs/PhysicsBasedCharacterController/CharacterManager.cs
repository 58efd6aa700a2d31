// Stand-in for the Physics Based Character Controller asset's CharacterManager: gravity and the ground plane y = 0, no walking input.
using UnityEngine;

namespace PhysicsBasedCharacterController
{
    [RequireComponent(typeof(Rigidbody))]
    public class CharacterManager : MonoBehaviour
    {
        public float gravityMultiplier = 1;
        public float dampSpeedUp;
        public float dampSpeedDown;
        public bool isGrounded;

        // Pulls the body down by 9.81 x gravityMultiplier and stops it on the ground.
        void FixedUpdate()
        {
            Rigidbody body = GetComponent<Rigidbody>();
            Vector3 velocity = body.velocity;
            velocity.y -= 9.81f * gravityMultiplier * Time.deltaTime;
            Vector3 position = transform.position;
            isGrounded = velocity.y <= 0 && position.y + velocity.y * Time.deltaTime <= 0;
            if (isGrounded)
            {
                velocity.y = 0;
                transform.position = new Vector3(position.x, 0, position.z);
            }
            body.velocity = velocity;
        }
    }
}
