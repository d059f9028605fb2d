/*
 * Carries the result of an authorization check as an HTTP-style status code, with an optional
 * description and body. The factory methods fix the code for each outcome. The 401, 403, 503 and
 * 404 forms carry only a description, and the two 200 forms put their text either in Description
 * or in Content.
 */
#region


#endregion

namespace Alnotor.Warehouse.DataService.Authorization
{
    public class AuthResponse
    {
        /// <summary>
        /// Chained constructors leave any Description or Content that is not passed as null.
        /// </summary>
        public AuthResponse(int code) : this(code, null) {}

        public AuthResponse(int code, string description) : this(code, description, null) {}

        public AuthResponse(int code, string description, string content)
        {
            Code = code;
            Description = description;
            Content = content;
        }

        public int Code { get; private set; }
        public string Description { get; private set; }
        public string Content { get; private set; }

        public static AuthResponse Create_UnAuthorized()
        {
            return new AuthResponse(401, Common.HttpHelper.RESPONSE_STATUS_DESCR_401);
        }

        public static AuthResponse Create_Forbidden()
        {
            return new AuthResponse(403, Common.HttpHelper.RESPONSE_STATUS_DESCR_403);
        }

        public static AuthResponse Create_ServiceUnAvailable()
        {
            return new AuthResponse(503, Common.HttpHelper.RESPONSE_STATUS_DESCR_503);
        }

        public static AuthResponse Create_NotFound()
        {
            return new AuthResponse(404, "Not Found");
        }

        public static AuthResponse Create_Ok_Description(string description)
        {
            return new AuthResponse(200, description);
        }

        /// <summary>
        /// Description is the empty string here, not null, and the payload sits in Content.
        /// </summary>
        public static AuthResponse Create_Ok_Content(string Content)
        {
            return new AuthResponse(200, string.Empty, Content);
        }
    }
}
