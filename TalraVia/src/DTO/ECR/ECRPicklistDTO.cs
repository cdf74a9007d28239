/*
 * Holds one pick-list entry of an ECR, with its id, ECR and ECN numbers and to-item code, each
 * passed straight through a property.
 */
namespace TalraVia.DTO.ECR;

public class ECRPicklistDTO
{
    private int id;
    private string ecrnumber;
    private string ecnnumber;
    private string toitemcode;

    public int Id { get => id; set => id = value; }

    public string ECRNumber { get => ecrnumber; set => ecrnumber = value; }

    public string ECNNumber { get => ecnnumber; set => ecnnumber = value; }
    public string ToItemCode { get => toitemcode; set => toitemcode = value; }
}
