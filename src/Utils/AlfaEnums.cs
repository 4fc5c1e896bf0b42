namespace telmeRex.Utils;

/// <summary> Способ проведения заказа Альфа-Банка (AlfaOrders.ProceedTypeId) </summary>
public enum AlfaProceedType : short
{
    ByCumulativeAfterCreation = 0,
    Downgrade = 1,
    Returned = 2
}

/// <summary> Состояние заказа старой схемы; хранится в том же AlfaOrders.ProceedTypeId </summary>
public enum OlAlfaOrderState : short
{
    Reversed = 3
}

/// <summary> Тип запроса к Альфа-Банку (Id из DicAlfaRequestType) </summary>
public enum AlfaRequestTypes : short
{
    Order = 0
}

/// <summary> Статус заказа в Альфа-Банке (orderStatus) </summary>
public enum AlfaTransactionStatus : short
{
    RegisteredButNotConfirmed = 0,
    Held = 1
}

/// <summary> Тип записи истории заказа Альфа-Банка </summary>
public enum AlfaHistoryTypes
{
    Creation = 0,
    Correction = 1
}

/// <summary> Данные поставщика для позиции фискального чека </summary>
public class AlfaAttributes
{
    public string LegalEntity { get; set; }

    public string INN { get; set; }

    public string RestaurantPhone { get; set; }
}
