namespace telmeRex.Shared.Enums;

/// <summary> Статус ресторана (Id из DicCateringPointStatus) </summary>
public enum RestaurantStatus : short
{
    Opened = 0
}

/// <summary> Тип продукта ресторана (Id из DicProductType), в нумерации продуктов клиента </summary>
public enum DishType : short
{
    Menu = 0,
    JoinDelivery = 2,
    TakeAway = 8,
    CustomerActions = 10
}

/// <summary> Продукт, для которого проверяется доступ по областям доступности </summary>
public enum AccessibleAreaProductId : short
{
    Card = 0
}

/// <summary> Области доступности (AccessibleArea.Id, identity с 1) </summary>
public enum AccessibleAreaId
{
    B2C = 1
}

/// <summary> Тип спецпредложения (Id из DicSpecialOfferType) </summary>
public enum DicSpecialOfferTypes
{
    Loyalty = 2,
    MenuDiscount = 3,
    SpecialOffers = 4,
    Gifts = 5
}

/// <summary> Тип операции отчета (OperationsReport.OperationType) </summary>
public enum OperationType
{
    CompensationInIt = 0
}
