/// <summary>
/// A player at the table; ChipMoveController.CancelBet takes one and reads none of it.
/// </summary>
public class UserModel
{
}
