/// <summary>
/// The full-screen ad popup: it keeps and shows one ad as the dialog does.
/// </summary>
public class csPopupFullADController : csPopupSolrofenADDialog
{
}
