/*
 * Fetches a viewpoint's snapshot from the configured BCF server and hands the bytes to the
 * snapshot parser, which builds the result. Server settings arrive through setServerSetting and
 * must be set before any fetch, because the API URL comes from them.
 */
using weldavik.format.external.bcf.protocol.rest.dto;
using weldavik.format.external.bcf.protocol.rest.interfaces;

namespace weldavik.format.external.bcf.protocol.rest.Handler
{
    public class SnapshotHandler : AbstractHandler, ISnapshotHandler
    {
        private weldavik.format.external.bcf.protocol.rest.interfaces.ISnapshotAdapter snapshotAdapter;
        private weldavik.format.external.bcf.protocol.rest.interfaces.ISnapshotParser snapshotParser;
        private weldavik.format.external.bcf.protocol.rest.dto.ServerSettingsDTO serverSettings;

        public SnapshotHandler( ISnapshotAdapter snapshotAdapter, ISnapshotParser snapshotParser, IAuthenticationHandler authenticationHandler )
            :base( authenticationHandler )
        {
            this.snapshotAdapter = snapshotAdapter;
            this.snapshotParser = snapshotParser;
        }

        public ResultDTO<SnapshotDTO> getSnapshotDTO(ViewPointDTO viewPoint)
        {
            // Without settings no request is made, and null is returned instead of an error
            // result.
            if (serverSettings == null)
            {
                return null;
            }
            // The request goes through the base class's CallAdapter; the as-cast turns any result
            // that is not a byte[] into null.
            byte[] snapshot = CallAdapter(
                   () => snapshotAdapter.GetSnapshot(serverSettings.BcfURL, viewPoint.BcfVersion, viewPoint.ParentTopic.ParentProject.Id, viewPoint.ParentTopic.Id, viewPoint.Id),
                    serverSettings ) as byte[];

            // Null and empty downloads both mean no snapshot, and the caller gets null.
            if (snapshot == null || snapshot.Length == 0)
            {
                return null;
            }

            return snapshotParser.Parse( snapshot, viewPoint.BcfVersion, viewPoint.ParentTopic.ParentProject.Id, viewPoint.ParentTopic.Id, viewPoint.Id );
        }

        public void setServerSetting( ServerSettingsDTO serverSettings )
        {
            this.serverSettings = serverSettings;
        }
    }
}
