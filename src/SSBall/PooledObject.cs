/*
 * PooledObject lets a GameObject be recycled: PoolOrDestroyThisObject hands the component back to
 * its assigned ObjectPool, or destroys the whole GameObject when no pool was set.
 */
using UnityEngine;


namespace SSBall
{
    public class PooledObject : MonoBehaviour
    {
        public ObjectPool Pool { get; set; }

        public void PoolOrDestroyThisObject()
        {
            if (Pool == null)
            {
                Destroy(this.gameObject);
            }
            else
            {
                Pool.AddObject(this);
            }
        }
    }
}
