using System.ComponentModel;

namespace telmeRex.Utils;

/// <summary> Статус заказа (Id из DicOrderStaffStatus) </summary>
public enum OrderStatus : byte
{
    [Description("Транзакция проведена")]
    Transaction = 0,
    [Description("Заморожен для отмены")]
    FrozenForCancellation = 1,
    [Description("Отменен доставкой")]
    CancelledByDelivery = 2,
    [Description("Компенсирован")]
    Compensated = 3,
    [Description("Подтвержден")]
    Confirmed = 4
}

/// <summary> Вид доставки заказа (Id из DicOrderType); обычная доставка и рационы - один тип </summary>
public enum OrderDeliveryType : byte
{
    JoinDelivery = 2,
    Delivery = 3,
    Ration = Delivery,
    Vending = 7,
    TakeAway = 8
}

/// <summary> Кто создает заказы доставки клиента (Client.DeliveryOrderCreator) </summary>
public static class DeliveryOrderCreator
{
    public const byte Client = 0;
}
