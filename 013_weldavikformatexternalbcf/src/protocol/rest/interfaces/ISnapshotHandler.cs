/*
 * getSnapshotDTO takes only a viewpoint and no server settings; those are handed over separately
 * through setServerSetting.
 */
using weldavik.format.external.bcf.protocol.rest.dto;

namespace weldavik.format.external.bcf.protocol.rest.interfaces {


    public interface ISnapshotHandler {

        ResultDTO<SnapshotDTO> getSnapshotDTO(ViewPointDTO viewPoint);
        void setServerSetting(ServerSettingsDTO serverSettings);

    }
}
