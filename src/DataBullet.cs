/*
 * Bullet asset with an id, damage type, damage and fire rate. Odin shows damage only for NORMAL
 * and hides fireRate for DEPENDENCE.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Assertions;
[CreateAssetMenu(menuName = "DataBullet", fileName = "Bullet_.asset")]
public class DataBullet : SerializedScriptableObject
{
    public IdWeapon idBullet;
    public DamageType damageType;
    [ShowIf("damageType", DamageType.NORMAL)]
    public int damage;
    [HideIf("damageType", DamageType.DEPENDENCE)]
    public int fireRate;
    public virtual void OnValidate()
    {
        if (damageType == DamageType.MAXIMUM)
        {
            // For MAXIMUM, any other damage value, say 500, is logged and reset to 20000 whenever
            // the asset validates.
            if (damage != 20000)
            {
                Debug.LogErrorFormat(this, "Data Bullet: {0} damage type == MAXIMUM, nhưng damage value khác {1}", idBullet, 20000);
                damage = 20000;
            }
        }
    }
}
