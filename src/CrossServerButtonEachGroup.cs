/*
 * Fills one match cell of a cross-server guessing bracket from a GuessGroup: round badge, prize
 * box count, lucky marker, and both players' server, name, face and VIP. It then shows the winner
 * and guess markers. All state comes from string codes in eachGroup, and "0" stands for no winner
 * or no guess in the comparisons. The last two blocks derive the result sprite and pick which
 * control is active (guess, receive reward, or already claimed) from my_guess, winner and award.
 * The guess and reward buttons are given the parent window and the group id before use.
 */
using UnityEngine;

public class CrossServerButtonEachGroup : NGUI_buttonBase {

    public UISprite result;
    public UISprite stage; // 轮次，4为8强   3为4强   2为决赛   1为冠亚军
    public UISprite button;
    public GameObject buttonHaveGuessed;

    public CrossserverButtonToGuess buttonToGuess;
    public CrossServerButtonReceiveReward buttonReceiveReward;
    public UILabel boxNum;
    public UISlicedSprite lucky;

    public UILabel server_a;
    public UILabel name_a;
    public UISprite face_a;
    public UISprite vip_a;
    public UISprite win_a; // 胜利标识
    public UISprite guess_a; // 竞猜

    public UILabel server_b;
    public UILabel name_b;
    public UISprite face_b;
    public UISprite vip_b;
    public UISprite win_b;
    public UISprite guess_b;
    /// <summary>
    /// Set by Init before InitUI reads it; InitUI reads user_a and user_b directly, so both must be
    /// present.
    /// </summary>
    public GuessGroup eachGroup;

    /// <summary>
    /// Redraws every widget of the cell from the given group, so it can be called again with a new
    /// group.
    /// </summary>
    public void Init(GuessGroup eachGroup) {
        this.eachGroup = eachGroup;
        InitUI();
    }
    private void InitUI() {
        //根据轮次不同，位置不同
        switch (this.eachGroup.stage) {
            case "1":
                this.stage.spriteName = "04";
                this.stage.transform.localScale = new Vector3(90, 26, 1);
                break;
            case "2":
                this.stage.spriteName = "03";
                this.stage.transform.localScale = new Vector3(90, 26, 1);

                break;
            case "3":
                this.stage.spriteName = "01";
                this.stage.transform.localScale = new Vector3(75, 26, 1);
                break;
            case "4":
                this.stage.spriteName = "02";
                this.stage.transform.localScale = new Vector3(60, 26, 1);

                break;
        }
        //根据组别不同，显示不同的奖品格子数
        switch (eachGroup.type) {
            case "1":
                this.boxNum.text = "1";
                break;
            case "2":
                this.boxNum.text = "4";
                break;
            case "3":
                this.boxNum.text = "8";
                break;
        }

        //是否显示奖 。目前是0为隐藏
        switch (eachGroup.lucky) {
            case "0":
                this.lucky.gameObject.SetActive(false);
                break;
            case "1":
                this.lucky.spriteName = "reward1";
                break;
            case "2":
                this.lucky.spriteName = "reward2";
                break;
        }
        //显示双方玩家的数据
        server_a.text = eachGroup.user_a.serverName;
        server_b.text = eachGroup.user_b.serverName;
        name_a.text = eachGroup.user_a.nickname;
        name_b.text = eachGroup.user_b.nickname;
        //头像和vip等级
        NGUI_manager.getSpriteName(face_a, eachGroup.user_a.face_url);
        NGUI_manager.getSpriteName(face_b, eachGroup.user_b.face_url);
        game_manager.CheckShowVip(vip_a, eachGroup.user_a.vip_grade, eachGroup.user_a.vip_etime,1);
        game_manager.CheckShowVip(vip_b, eachGroup.user_b.vip_grade, eachGroup.user_b.vip_etime,1);

         //winner是胜利的那一方的id
         //my_guess是我的竞猜的id，按钮是选中不同id
        if (eachGroup.winner == eachGroup.user_a.new_id) {//胜利者是a
            this.win_a.transform.localScale = new Vector3(36, 36, 1);//打开胜利标识
            this.win_b.transform.localScale = Vector3.zero;
        } else if (eachGroup.winner == eachGroup.user_b.new_id) {//胜利者是b
            this.win_b.transform.localScale = new Vector3(36, 36, 1);
            this.win_a.transform.localScale = Vector3.zero;
        } else {//胜利者不存在
            this.win_b.transform.localScale = Vector3.zero;
            this.win_a.transform.localScale = Vector3.zero;
        }
        // Same scheme for the guess markers; e.g. a my_guess equal to user_b.new_id shows guess_b
        // only.
        if (eachGroup.my_guess == eachGroup.user_a.new_id) {//我竞猜的是a
            this.guess_a.transform.localScale = new Vector3(36, 36, 1); //打开a方的竞猜标识
            this.guess_b.transform.localScale = Vector3.zero;
        } else if (eachGroup.my_guess == eachGroup.user_b.new_id) {//我竞猜的是b
            this.guess_b.transform.localScale = new Vector3(36, 36, 1);
            this.guess_a.transform.localScale = Vector3.zero;
        } else {
            this.guess_b.transform.localScale = Vector3.zero;
            this.guess_a.transform.localScale = Vector3.zero;
        }

        //显示 竞猜的结果
        //my_guess == "0" and  winner == "0"   未知
        //my_guess != "0" and winner == "0"     未知
        //my_guess != "0" and my_guess != winner    丢分
        //my_guess != "0" and my_guess == winner    加分
        if (eachGroup.my_guess == "0") {
            result.spriteName = "011";
            result.transform.localScale = new Vector3(100, 36, 1);
        } else if (eachGroup.my_guess != "0" && eachGroup.winner == "0") {
            result.spriteName = "012";
            result.transform.localScale = new Vector3(100, 36, 1);
        } else if (eachGroup.my_guess != "0" && eachGroup.my_guess == eachGroup.winner) {
            result.spriteName = "09";
            result.transform.localScale = new Vector3(136, 36, 1);
        } else if (eachGroup.my_guess != "0" && eachGroup.my_guess != eachGroup.winner) {
            result.spriteName = "010";
            result.transform.localScale = new Vector3(136, 36, 1);
        }

        //显示是否已经竞猜过
        //my_guess = "0" and winner = "0"    竞猜中
        //my_guess != "0" and winner = "0"   已竞猜
        //my_guess != "0" and my_guess != winner   　竞猜失败
        //my_guess != "0" and my_guess == winner and award = "0"  竞猜成功可领奖
        //my_guess != "0" and my_guess == winner and award="1"   竞猜成功已领奖
        if (eachGroup.my_guess == "0" && eachGroup.winner == "0") {
            this.buttonToGuess.gameObject.SetActive(true);
            this.buttonToGuess.setFatherWindow(this.fatherWindow);
            this.buttonToGuess.Init(eachGroup.id);
            this.buttonHaveGuessed.SetActive(false);
            buttonReceiveReward.gameObject.SetActive(false);
        } else if (eachGroup.my_guess != "0" && eachGroup.winner == "0") {//已参与竞猜，正等待结果公布
            this.buttonToGuess.gameObject.SetActive(false);
            this.buttonHaveGuessed.SetActive(false);
            buttonReceiveReward.gameObject.SetActive(false);
        } else if (eachGroup.my_guess != "0" && eachGroup.my_guess != eachGroup.winner) {//竞猜失败
            this.buttonToGuess.gameObject.SetActive(false);
            this.buttonHaveGuessed.SetActive(false);
            buttonReceiveReward.gameObject.SetActive(false);
        } else if (eachGroup.my_guess != "0" && eachGroup.my_guess == eachGroup.winner && eachGroup.award == "0") {//竞猜成且可领奖
            this.buttonToGuess.gameObject.SetActive(false);
            this.buttonHaveGuessed.SetActive(false);
            buttonReceiveReward.gameObject.SetActive(true);
            // The reward button builds its guessAward request from fatherWindow and groupID, so
            // both are set here before any click.
            buttonReceiveReward.setFatherWindow(this.fatherWindow);
            buttonReceiveReward.Init(eachGroup.id);
        } else if (eachGroup.my_guess != "0" && eachGroup.my_guess == eachGroup.winner && eachGroup.award == "1") {//竞猜成功已领奖
            this.buttonToGuess.gameObject.SetActive(false);
            this.buttonHaveGuessed.SetActive(true);
            buttonReceiveReward.gameObject.SetActive(false);
        }
    }

}
