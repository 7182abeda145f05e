/*
 * Drives a beam tower that, each frame, draws a line from its cannon to its target and damages the
 * first Enemy or Shield a raycast toward that target hits. With no target, it hides the line and
 * takes a spider from the spawner's list.
 */
using UnityEngine;

public class Sniper_Tower : MonoBehaviour
{
    public Transform cannon;
    public GameObject Target;
    float offset_scroll = 0f;
    public float scroll_speed;
    public float Damage;
    public float Range;
    public Vector3 adjustment;
    public Vector3 adjustment2;
    public Vector3 dir;
    public InfiniteSpawner EnemySpawner;
    public LineRenderer Line;
    public int targetnum;

    void Start()
    {
        EnemySpawner = GameObject.Find("Enemy_Spawner").GetComponent<InfiniteSpawner>();

        Line = GetComponent<LineRenderer>();
    }


    void Update()
    {
        // The offset grows with game time, so the texture keeps scrolling along the line; for
        // example, scroll_speed 2 at 3 seconds gives offset 6.
        offset_scroll = scroll_speed * Time.time;
        Line.material.SetTextureOffset("_MainTex", new Vector2(offset_scroll, 0));

        if (Target != null)
        {
            Line.enabled = true;
            Line.SetPosition(0, cannon.transform.position + adjustment);
            Line.SetPosition(1, Target.transform.position + adjustment2);
            RaycastHit Hit;
            Vector3 Location = cannon.transform.position + adjustment;
            dir = Target.transform.position + adjustment2 - Location;
            cannon.transform.LookAt(Target.transform.position);

            // Damage is applied on every frame the ray hits, with no time scaling, and anything
            // lying between the cannon and the target takes the hit.
            if (Physics.Raycast(cannon.transform.position + adjustment, dir * 2, out Hit) == true) 
                {
                    if (Hit.collider.gameObject.tag == "Enemy")
                    {
                        Hit.collider.gameObject.GetComponent<Enemy>().DamageTaken(Damage);
                    }
                    else if (Hit.collider.gameObject.tag == "Shield")
                    {
                        Hit.collider.gameObject.GetComponent<Shield>().Damage(Damage);
                    }
                }
        }
        else
        {
            Line.enabled = false;
            if(EnemySpawner.Spiders.Count > 0)
            {
                // A valid targetnum is used, otherwise the first spider; 3 spiders with targetnum
                // 5 gives Spiders[0].
                if(EnemySpawner.Spiders.Count-1 >= targetnum)
                {
                    Target = EnemySpawner.Spiders[targetnum];
                }
                
		else
		{
			Target = EnemySpawner.Spiders[0];
		}
            }
        }
    }
}
