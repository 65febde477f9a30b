using UnityEngine;
namespace LuaMessages
{
    /// <summary>
    /// Base for components attached at most once per object through Require and removed through
    /// Dismiss.
    /// </summary>
    public abstract class _Message<T>:
        MonoBehaviour
        where T : _Message<T>
    {
        /// <summary>
        /// request a message on game object, if not exist, will add new message and return
        /// </summary>
        /// <param name="obj"></param>
        /// <returns>the request message</returns>
        public static T Require(GameObject obj)
        {
            // Reuses an existing instance so repeated calls never add duplicate components.
            T msg = obj.GetComponent<T>();
            if (msg== null) 
            {
                msg = obj.AddComponent<T>();
            }
            
            return msg;
        }
        /// <summary>
        /// destroy message from game object, after dismiss , the object will not be refrence null, can use this to check exist or not
        /// </summary>
        /// <param name="obj"></param>
        public static void Dismiss(GameObject obj) 
        {
            // A null object or one without the component is ignored.
            if(obj == null)
            {
                return;
            }
            T msg = obj.GetComponent<T>();
            if (msg == null)
            {
                return;
            }
            msg.Dismiss();
        }

        public void Dismiss() 
        {
            // Unity destroys at the end of the frame, so the component can still be found until
            // then.
            Object.Destroy(this);
        }
    }
}
