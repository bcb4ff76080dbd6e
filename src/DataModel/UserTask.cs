namespace BravaRix.DataModel
{
    /// <summary>
    /// 转换任务，taskID 即文件的 seq
    /// </summary>
    public class UserTask
    {
        public int taskID;
    }
}
