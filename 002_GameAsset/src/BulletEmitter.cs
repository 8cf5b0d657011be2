/*
 * Keeps a fixed pool of bullet copies and fires them one at a time on a timer. Awake fills the
 * pool. SetBullet comes next: it passes the shared stats to each bullet, records the owner index
 * and side, and hides everything. MagicStart then lifts the emitter and runs EmitOn. For each
 * bullet, EmitOn waits the delay, picks a spawn point and a heading from the first enabled mode
 * flag, then places and shows the bullet, and finally hides the emitter. DestroyObj removes the
 * pool along with the emitter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BulletEmitter : MonoBehaviour {
    private Transform myTransform;
    
    public Transform bullet;
    public float delay = 0.5f;
    public int amount = 5;
    public int plusPosY = 2;
    public int randomRegenY = 0;
    public bool randomTarget = false;
    public bool randomTargetRange = false;
    public bool randomTargetInside = false;
    public int randomPosX = 0;
    public int sideShootAngle = 0;
    
    public bool arrange = false;
    
    private bool isEnemy = false;
    
    private int chaIndex = 0;
    
    public Transform summonParticle;
    
    /// <summary>
    /// Filled once in Awake with amount bullets, and EmitOn indexes it from 0 to amount-1, so
    /// amount must not grow after Awake.
    /// </summary>
    private List<Transform> c_bullet = new List<Transform>();
    
    /// <summary>
    /// Knight that bullets spawn above when arrange is off; if it is missing, EmitOn falls back to
    /// the emitter itself.
    /// </summary>
    private Transform myParent;
    
    // Use this for initialization
    void Awake () {
        myTransform = transform;
        
        for(int i=0; i<amount; i++)
        {
            // Each copy starts at height 700 and is moved to its spawn point by EmitOn before it
            // is shown.
            Transform temp = Instantiate(bullet, Vector3.up * 700, Quaternion.identity) as Transform;
            c_bullet.Add(temp);
        }
    }
    
    public void SetBullet (bulletStat _myStat)
    {
        if(!arrange)
        {
            myParent = GameObject.FindWithTag("Player").GetComponent<Cha_Control>().GetKnight(_myStat._chaIndex);
        }

        for(int i=c_bullet.Count, j=0; j<i; j++)
        {
            // DontRequireReceiver lets a bullet without a SetBullet method be passed over instead
            // of raising an error.
            c_bullet[j].SendMessage("SetBullet", _myStat, SendMessageOptions.DontRequireReceiver);
            c_bullet[j].gameObject.SetActive(false);
            
            if(_myStat._isEnemyBullet)
            {
                gameObject.layer = 18;
            }
        }
        
        chaIndex = _myStat._chaIndex;
        
        isEnemy = _myStat._isEnemyBullet;
        
        // The emitter stays hidden after setup, and coroutines only run on active objects, so it
        // must be activated again before MagicStart.
        gameObject.SetActive(false);
    }
    
    public void MagicStart ()
    {
        // The offset is added on every call, so repeated calls stack it.
        myTransform.position += Vector3.up * plusPosY;
        StartCoroutine(EmitOn(delay));
    }
    
    public void DestroyObj ()
    {
        for(int i=0; i<c_bullet.Count; i++)
        {
            Destroy(c_bullet[i].gameObject);
        }
                
        Destroy(gameObject);
    }
    
    IEnumerator EmitOn (float _delay)
    {
        int side = 1;
        int posY = 0;
        
        for(int i=0; i< amount; i++)
        {
            // Destroyed bullets compare equal to null in Unity and are skipped without any wait.
            if(c_bullet[i] == null) 
            {
                continue;
            }
            
            if(c_bullet[i].gameObject.activeInHierarchy)
            {
                c_bullet[i].gameObject.SetActive(false);
            }
            
            // The wait comes before each shot, so even the first bullet appears one delay after
            // the start.
            yield return new WaitForSeconds(_delay);
            
            float dx = 0;
            Vector3 summonPos = Vector3.zero;
            
            if(randomRegenY > 0)
            {
                if(i % 2 == 0)
                {
                    posY -= 2;
                }
                
                // Example: i=0 gives posY -2 and dx 0; i=1 keeps posY -2 and dx 0 with side
                // flipped; i=2 gives posY -4 and dx 2; i=3 gives posY -4 and dx -2.
                dx = 2 * (i / 2) * side;
                
                summonPos = myTransform.position + new Vector3(dx , randomRegenY + posY, 0);
                
                side *= -1;
            }
            else if(randomPosX > 0)
            {
                float range = randomPosX;
                
                // With the float overload, the offset can fall anywhere from -randomPosX to
                // randomPosX.
                summonPos = myTransform.position + Vector3.right * Random.Range(-range, range);
            }
            else if(!arrange)
            {
                if(myParent == null)
                {
                    myParent = myTransform;
                }
            
                summonPos = myParent.position + Vector3.up * plusPosY;
            }
            else
            {
                // With amount 5, posX runs -5, -3, -1, 1, 3 and height runs 5.5, 6.5, 7.5, 7.5,
                // 6.5.
                float posX = (-amount * 1) + (i * 2);
            
                summonPos = myTransform.position + new Vector3(posX, 8 - Mathf.Abs(posX) * 0.5f, 0);
            }
            
            if(randomTarget)
            {
                // The sideways spread scales with the bullet count; player shots head along +z,
                // and enemy shots head along -z and upward.
                float range = amount;
                
                if(!isEnemy)
                {   
                    c_bullet[i].forward = new Vector3(Random.Range(-range, range), 0,15);
                }
                else
                {
                    c_bullet[i].forward = new Vector3(Random.Range(-range, range), 5, -15);
                }
            }
            else if(randomTargetRange)
            {
                if(!isEnemy)
                {   
                    // With the integer overload, x is drawn from -9 to 8, and the heading runs
                    // from the spawn point to that spot on z=30, or on z=0 for enemies.
                    c_bullet[i].forward = new Vector3(Random.Range(-9, 9), 0, 30) - summonPos;
                }
                else
                {
                    c_bullet[i].forward = new Vector3(Random.Range(-9, 9), 5, 0) - summonPos;
                }
            }
            else if(randomTargetInside)
            {
                // Looked up per bullet, so each shot aims at the current target; the direction's y
                // is then forced to 0 or 5.
                Transform target = GameObject.FindWithTag("Player").GetComponent<Cha_Control>().GetTargetObj(chaIndex);
                
                if(target != null)
                {
                    Vector3 dir = target.position - summonPos;
                    
                    if(!isEnemy)
                    {   
                        dir.y = 0;
                    }
                    else
                    {
                        dir.y = 5;
                    }
                    
                    c_bullet[i].forward = dir;
                }
                else
                {
                    if(!isEnemy)
                    {   
                        c_bullet[i].forward = new Vector3(0 , 0,15);
                    }
                    else
                    {
                        c_bullet[i].forward = new Vector3(0, 5, -15);
                    }
                }
                
            }
            else if(sideShootAngle != 0)
            {
                if(!isEnemy)
                {   
                    c_bullet[i].forward = new Vector3(sideShootAngle,0,15);
                }
                else
                {
                    c_bullet[i].forward = new Vector3(sideShootAngle, 5, -15);
                }
            
                // Alternates left and right; the field keeps its last sign, so the next salvo may
                // open on the other side.
                sideShootAngle = sideShootAngle * -1;
            }
            else
            {
                if(!isEnemy)
                {   
                    // The tilt against dx only matters when randomRegenY produced a nonzero dx.
                    c_bullet[i].forward = new Vector3(-dx * 0.1f,0,5);
                }
                else
                {
                    c_bullet[i].forward = new Vector3(-dx * 0.1f, 1.6f, -5);
                }
            }
            
            if(summonParticle != null)
            {
                // The effect is placed five units behind the spawn point along the emitter's
                // forward axis and replays for every bullet.
                summonParticle.position = summonPos - myTransform.forward * 5;
                
                summonParticle.particleSystem.Play();
            }
            
            c_bullet[i].position = summonPos;
            
            c_bullet[i].gameObject.SetActive(true);
        }
        
        // Only the emitter is hidden here; the fired bullets stay active.
        gameObject.SetActive(false);
    }
}
