/*
 * Specializes NorratecSubject for PromotionImage values and adds no members of its own.
 */
using ApiService.Interfaces.Models;
using NORRATEC.Extensions.Subjects;

namespace ApiService.Services.Subjects
{
    public class PromotionImageSubject : NorratecSubject<PromotionImage>
    {
    }
}
