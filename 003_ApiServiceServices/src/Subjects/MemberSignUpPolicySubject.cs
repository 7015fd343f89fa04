/*
 * Specializes NorratecBehaviorSubject for MemberSignUpPolicyModel, the subject type that
 * MemberSignUpPolicyAssignment is built with.
 */
using ApiService.DTO.Auth;
using NORRATEC.Extensions.Subjects;

namespace ApiService.Services.Subjects
{
    public class MemberSignUpPolicySubject : NorratecBehaviorSubject<MemberSignUpPolicyModel>
    {
    }
}
