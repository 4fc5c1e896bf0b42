namespace telmeRex.Shared.Enums;

/// <summary> Событие устройства/клиента; те же коды хранятся в Transaction.Type и UncommittedTransaction.Error </summary>
public enum ClientEvent
{
    GetFillCard = 0,
    CancelFillCard = 1,
    GetFillCardB = 2,
    CancelFillCardB = 3,
    ClientError = 4,
    Error = 5
}

/// <summary> Тип транзакции (Transaction.Type) </summary>
public enum TransactionType : byte
{
}

/// <summary> Коды ошибок непроведенной транзакции (UncommittedTransaction.Error) </summary>
public static class TransactionError
{
    public const int ReservedAndGiven = 0;
    public const int GivenCancel = 1;
}
