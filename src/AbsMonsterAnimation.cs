/*
 * Base behaviour for monster animation hooks, with overridable no-op methods for subclasses.
 * Attack plays a random sound, then hands off to AttackPlayer. Two knockback helpers push a
 * Rigidbody from the parent object.
 */
using System.Collections;
using UnityEngine;

namespace ThreeKingdomsZhaoyun
{
    public  abstract class AbsMonsterAnimation : MonoBehaviour
    {
        public MonsterBase Monster;

        public virtual void Attack()
        {
            // Random.Range with ints excludes the upper bound, so the sound id is 40, 41 or 42.
            GameEntry.Sound.PlaySoundMp3(40 + UnityEngine.Random.Range(0,3));

            AttackPlayer();
        }

        public virtual void AttackPlayer()
        {

        }

        public virtual void PlaySFX()
        { }

        public virtual void PlaySound(int soundId)
        {
            GameEntry.Sound.PlaySoundMp3(soundId);
        }

        public virtual void Check4Hit()
        { }

        public virtual void Death()
        { }

        public virtual void Shoot()
        { }

        public virtual void AddForce(float force)
        {
            // The direction is backward plus up and is not normalized, so perpendicular axes give
            // about 1.41 × force.
            transform.parent.GetComponent<Rigidbody>().AddForce((-transform.forward + transform.up) * force);
        }
        protected IEnumerator AddForceCoroutine(float force)
        {
            Rigidbody rb = transform.parent.GetComponentInChildren<Rigidbody>();
                Vector3 forceDir = -transform.parent.forward.normalized;
                float speed = 8f;
                float t = 0;
                if (rb == null) yield break;
                while (t < 1)
                {
                    yield return new WaitForFixedUpdate();
                    // Velocity is overwritten each physics step, so it decays from force toward
                    // zero.
                    rb.velocity = forceDir * Mathf.Lerp(force, 0, MathUtilities.Sinerp(0,1,t));
                    // With a 0.02 s fixed step, t grows by 0.16 per step and the loop ends after
                    // seven steps.
                    t += Time.fixedDeltaTime * speed;
                    yield return null;
                }
        }

    }
}
