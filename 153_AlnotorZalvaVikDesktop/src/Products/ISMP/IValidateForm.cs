/*
 * A form contract with one Validate method returning a boolean.
 */
namespace Alnotor.ZalvaVik.Desktop.Products.ISMP
{
    public interface IValidateForm
    {
        bool Validate();
    }
}
