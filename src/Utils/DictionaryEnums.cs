namespace telmeRex.Utils;

/// <summary> Тип спецпредложения ресторана (Id из DicSpecialOfferType 2..5) </summary>
public enum SpecialOfferType
{
    Loyalty = 2,
    MenuDiscount = 3,
    SpecialOffers = 4,
    Gifts = 5
}

/// <summary> Тип продукта ресторана (Id из DicProductType) </summary>
public enum CateringPointProductType : short
{
}

/// <summary> Тип общего (не ресторанного) канала уведомлений в мессенджере </summary>
public enum MessengerNotificationType : short
{
}

/// <summary> Причина изменения баланса счета клиента </summary>
public enum ClientAccountOperationType : short
{
    Default = 0
}

/// <summary> Связь транзакции с платежом (PaymentRelation.Type) </summary>
public enum PaymentRelationType : short
{
    None = 0
}
