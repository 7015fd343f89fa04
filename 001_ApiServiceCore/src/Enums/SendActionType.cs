/*
 * Lists the verbs for sending data, numbered from 1 so that the value 0 matches no member.
 */
namespace ApiService.Core.Enums
{
	public enum SendActionType
	{
		Post = 1,
		Put,
		Delete
	}
}
