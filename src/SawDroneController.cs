/*
 * Moves a drone in a circle of Radius around the player's ship and spins its RotateItem each
 * frame. Any collider tagged Enemy or Trap that it touches takes 20000 damage, and the camera
 * shakes.
 */
using UnityEngine;

public class SawDroneController : BaseDroneController
{
    public float RotateSpeed = 6f;
    public float Radius = 1.6f;

    Transform shipTrans;
    float angle;
    Vector2 v2TempPositionDrone;
    Vector2 offSet;    

    [SerializeField] private RotateItem itemRotate;

    public override void Init(ScenePlayController scenePlayController, int levelBullet, int index, ShopDataDrone dataDrone)
    {
        base.Init(scenePlayController, levelBullet, index, dataDrone);
        shipTrans = scenePlayController.shipController.mtrans;
        itemRotate.Init();
    }

    public override void UpdateFrame()
    {
        base.UpdateFrame();
        itemRotate.Rotate();
    }

    protected override void MoveToPlayer()
    {
        // angle is in radians because it feeds Mathf.Sin and Mathf.Cos; with sin for x and cos for
        // y, angle 0 sits directly above the ship, and a growing angle turns clockwise.
        angle += RotateSpeed * Time.deltaTime;

        v2TempPositionDrone = shipTrans.position;
        v2TempPositionDrone.x += Mathf.Sin(angle) * Radius;
        v2TempPositionDrone.y += Mathf.Cos(angle) * Radius;
        // Assigning a Vector2 to the position sets z to 0.
        transform.position = v2TempPositionDrone;
    }

    public override void ResetPosition(int index)
    {
        base.ResetPosition(index);
        // Index 0 starts at the top and index 1 at the bottom, opposite each other; index 2 lands
        // back on the same spot as index 0.
        angle = Mathf.PI * index;      
    }

    public override void OnTriggerEnter2D(Collider2D collision)
    {      
        if (collision.gameObject.CompareTag("Enemy") || collision.gameObject.CompareTag("Trap"))
        {          
            OnColliderEnemy(collision);
        }
    }

    public override void OnColliderEnemy(Collider2D collision)
    {
        // Expects an AbsEnemyController on the touched collider, since both tags are sent here.
        collision.GetComponent<AbsEnemyController>().HP(20000, true);
        // Uses the first shake preset configured on the camera shake instance.
        Com.LuisPedroFonseca.ProCamera2D.ShakePreset shake = Com.LuisPedroFonseca.ProCamera2D.ProCamera2DShake.Instance.ShakePresets[0];
        Com.LuisPedroFonseca.ProCamera2D.ProCamera2DShake.Instance.Shake(shake);       
    }
}
