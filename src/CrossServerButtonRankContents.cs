/*
 * Fills one row of the cross-server guessing ranking from a userInGuessRank. It sets the face and
 * VIP icon, then copies rank, nickname, server name and guess count as text.
 */
using UnityEngine;

public class CrossServerButtonRankContents : NGUI_buttonBase {
    public UISlicedSprite face;//头像
    public UISlicedSprite vip_ico;//vip
    public UILabel rankLabel;//排名
    public UILabel nickName;//昵称
    public UILabel serverName;//服务器名
    public UILabel numLabel;//竞猜数量

    public void InitUI(userInGuessRank user) {
        NGUI_manager.getSpriteName(face, user.face_url);
        game_manager.CheckShowVip(vip_ico, user.vip_grade, user.vip_etime,1);
        rankLabel.text = user.rank;
        nickName.text = user.nickname;
        serverName.text = user.server_name;
        numLabel.text = user.amount;
    }
}
