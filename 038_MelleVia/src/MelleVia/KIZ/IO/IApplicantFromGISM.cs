/*
 * Read-only applicant record made of six string properties with getters only.
 */
namespace MelleVia.KIZ.IO
{
    public interface IApplicantFromGISM
    {
        string DocRegNumber { get; }

        string Name { get; }

        string INN { get; }

        string KPP { get; }

        string GLN { get; }

        string Address { get; }
    }
}
