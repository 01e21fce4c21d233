/*
 * Ice wall: each hit takes one point of 血量, and at zero or below the whole object is destroyed.
 */
using UnityEngine;

//冰墙：挡住敌人的攻击，血量扣完就消失
public class 冰墙 : MonoBehaviour
{
    public int 血量;

    public void 扣血()
    {
        血量--;
        if (血量 <= 0)
        {
            Destroy(gameObject);
        }
    }
}
