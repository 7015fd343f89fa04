/*
 * Fetches a single loyalty product program by id. The BaseUrl override starts every route at the
 * LoyaltyProductProgram segment, and the id becomes the next segment. The async method runs the
 * descriptor from GetLoyaltyProductProgramByIdRequestInfo through the shared request handler.
 */
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.Core.Services;
using ApiService.DTO.LoyaltyProductProgram;
using ApiService.Interfaces;
using Flurl;
using ApiService.Common.DTO;
using System.Threading;
using System.Threading.Tasks;

namespace ApiService.Services
{
	public class LoyaltyProductProgramService : ApiServiceBase, ILoyaltyProductProgramService
	{
		private const string LoyaltyProductProgram = "LoyaltyProductProgram";

		protected override Url BaseUrl => base.BaseUrl.AppendPathSegment(LoyaltyProductProgram, false);

		public LoyaltyProductProgramService(IRequestHandler requestHandler) : base(requestHandler) { }

		/// <summary>
		/// For program id 42, the path ends in LoyaltyProductProgram/42.
		/// </summary>
		public GetRequestInfo<LoyaltyProductProgramModel> GetLoyaltyProductProgramByIdRequestInfo(
		  long programId)
		  => new GetRequestInfo<LoyaltyProductProgramModel>(
			  BaseUrl.AppendPathSegment(programId));

		public async Task<ServiceResult<LoyaltyProductProgramModel>> GetLoyaltyProductProgramByIdAsync(
		  long programId, CancellationToken cancellationToken)
		  => await _requestHandler.ExecuteAsync(GetLoyaltyProductProgramByIdRequestInfo(programId), cancellationToken);
	}
}
