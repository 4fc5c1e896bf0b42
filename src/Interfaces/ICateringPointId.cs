/*
 * Lets shared code set and read an integer Id on any type that implements it.
 */
namespace telmeRex.MSSQL.Interfaces;

public interface ICateringPointId
{
    int Id { get; set; }
}
