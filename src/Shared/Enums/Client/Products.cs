namespace telmeRex.Shared.Enums.Client;

/// <summary> Продукты клиента (Id из DicProductType) </summary>
public enum Products : short
{
    Card = 0,
    Delivery = 1,
    JoinDelivery = 2,
    RationDelivery = 3,
    SnackBar = 4,
    LineCook = 5,
    Cabinets = 6,
    Vending = 7,
    TakeAway = 8,
    Physical = 9,
    QrPayment = 10
}
