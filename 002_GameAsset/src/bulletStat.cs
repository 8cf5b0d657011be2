/*
 * Holds per-shot settings that BulletEmitter.SetBullet forwards to each pooled bullet; the emitter
 * itself reads only the enemy flag and the owner index.
 */
using UnityEngine;

public class bulletStat
{
    public bool _isEnemyBullet = false;
    
    public bool _isPvpBullet = false;
    
    public bool _explode = false;
    
    public bool _penetration = false;
    
    public bool _jump = false;
    
    public int _initPower = 0;
    
    public short _attribute;
    
    public short _status;
    
    /// <summary>
    /// Passed to Cha_Control to find the owning knight and its target.
    /// </summary>
    public short _chaIndex;
    
    public short _grade = 0;
    
    public int _damage = 0;
    
    public int _meshIndex = 0;
    
    public Transform _trans = null;
    
    public bool _fire = false;
    
    public bool _camShake = false;
    
    public bulletStat ()
    {
    }
}
