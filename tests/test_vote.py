import re

from conftest import Form


def test_vote_list_pages_and_deletes_one_or_the_ticked(admin, db):
    for i in range(1, 12):
        db("insert into DB_Vote (voteid, vote, time1, time2) values (?, ?, '2026-01-01', '2026-12-31')", i, 'vote %d' % i)
    page = admin.open('title/vote.aspx')
    assert '总计 11个记录' in page and '共 2页' in page and 'vote 10' in page and 'vote 11' not in page
    assert '<td>7</td>' not in page and "vote_add.aspx?vid=7'" in page
    page = admin.submit(target='btnNext')
    assert '当前第 2页' in page and 'vote 11' in page and 'vote 10' not in page
    assert "window.location.href='vote.aspx'" in admin.open('title/vote.aspx?action=del&vid=11')
    page = admin.open('title/vote.aspx')
    rows = re.findall(r'name="(GridView1\$ctl\d+\$CheckBox1)"', page)[1:]
    page = admin.submit('ImageButton1', **{rows[0]: 'on', rows[2]: 'on'})
    assert "window.location.href='vote.aspx'" in page
    assert [id for (id,) in db('select voteid from DB_Vote')] == [2, 4, 5, 6, 7, 8, 9, 10]


def test_add_two_votes_and_edit_one(admin, db):
    for question in ["It's good?", 'Second']:
        admin.open('title/vote_add.aspx')
        page = admin.submit('ImageButton1', vote=question, time1='2026-01-01', time2='2026-02-01', isselect='on')
        assert '在线调查添加成功' in page
    [(vid, vote, time1, time2, multi), _] = db('select * from DB_Vote order by voteid')
    assert (vote, time1, time2, multi) == ("It's good?", '2026-01-01', '2026-02-01', 1)
    fields = Form(admin.open('title/vote_add.aspx?vid=%d' % vid)).fields
    assert (fields['vote'], fields['time2'], fields['isselect']) == ("It's good?", '2026-02-01', 'on')
    assert '在线调查修改成功' in admin.submit('ImageButton1', vote='Edited', time2='2026-03-01', isselect=None)
    assert db('select vote, time1, time2, isselect from DB_Vote order by voteid') == [
        ('Edited', '2026-01-01', '2026-03-01', 0), ('Second', '2026-01-01', '2026-02-01', 1)]
