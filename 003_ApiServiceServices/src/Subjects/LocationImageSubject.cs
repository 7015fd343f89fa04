/*
 * Specializes NorratecSubject for LocationImage values, the subject type that
 * LocationImageAssignment is built with.
 */
using ApiService.Interfaces.Models;
using NORRATEC.Extensions.Subjects;

namespace ApiService.Services.Subjects
{
    public class LocationImageSubject : NorratecSubject<LocationImage>
    {
    }
}
