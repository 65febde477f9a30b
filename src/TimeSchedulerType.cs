/// <summary>
/// Two scheduler modes, CoroutineUpdate at zero and Update at one.
/// </summary>
public enum TimeSchedulerType
{
    CoroutineUpdate, //继承自MonoBehavior的Coroutine
    Update,   //继承自MonoBehavior的Update
}
