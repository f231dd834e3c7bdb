using UnityEngine;

// put this script on the hero's pelvis: a foot decides the landing, any other part crashes

public class fallCollision : MonoBehaviour
{
    public flipController heroController;

    void OnCollisionEnter(Collision collision)
    {
        ContactPoint contact = collision.contacts[0];

        if (contact.thisCollider == heroController.successColliders[0] || contact.thisCollider == heroController.successColliders[1])
        {
            heroController.nameFoot = contact.thisCollider.name;
            heroController.targetOnGroundY = contact.point.y;
            heroController.groundLanding = collision.gameObject.tag == "ground";
            heroController.successLanding();
        }
        else
        {
            heroController.collisionPoint = contact.point;
            heroController.ragdollOn();
        }
    }
}
