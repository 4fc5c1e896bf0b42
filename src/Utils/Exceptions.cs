namespace telmeRex.Utils;

/// <summary> Искомый объект не найден </summary>
public class ResultNullParameterException : Exception
{
    public ResultNullParameterException(string message) : base(message)
    {
    }
}

/// <summary> У пользователя нет нужных данных (например, сотрудника) </summary>
public class UserNullParameterException : Exception
{
    public UserNullParameterException(string message) : base(message)
    {
    }
}
