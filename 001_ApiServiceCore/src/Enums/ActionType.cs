/*
 * Lists the four HTTP verbs, numbered from zero starting with Get.
 */
namespace ApiService.Core.Enums
{
	public enum ActionType
	{
		Get,
		Post,
		Put,
		Delete
	}
}
