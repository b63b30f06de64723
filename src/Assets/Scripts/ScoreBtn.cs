/*
 * Turns this object into a leaderboard button. Its collider follows the renderer's visibility, and
 * a Fire1 press whose mouse ray hits the collider within 100 units opens the leaderboards.
 */
using System;
using UnityEngine;

[Serializable]
public class ScoreBtn : MonoBehaviour
{
    public virtual void Start() {}
    public virtual void Update()
    {
        // Turning the collider off while the button is hidden stops taps on an invisible button.
        if (base.transform.renderer.enabled && !base.collider.enabled)
        {
            base.collider.enabled = true;
        }
        if (!base.transform.renderer.enabled && base.collider.enabled)
        {
            base.collider.enabled = false;
        }
        if (Input.GetButtonDown("Fire1"))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit = default(RaycastHit);
            if (base.collider.Raycast(ray, out hit, 100f))
            {
                PlayGameServices.showLeaderboards();
            }
        }
    }
}
