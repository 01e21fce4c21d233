//单例模式：第一次使用时创建唯一的实例
public class 单例模式<T> where T : new()
{
    private static T 实例;

    public static T 单例
    {
        get
        {
            // The first read creates the instance; each later read returns that same one.
            if (实例 == null)
            {
                实例 = new T();
            }
            return 实例;
        }
    }
}
