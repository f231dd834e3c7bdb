using UnityEngine;

// level coin: the hero takes it in flight

public class coin : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        levelManager.currentLevelManager.getCoin();

        levelManager.currentLevelManager.coinParticle.transform.position = transform.position;
        levelManager.currentLevelManager.coinParticle.Play();

        gameObject.SetActive(false);
    }
}
