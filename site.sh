#!/usr/bin/env bash
# The challan report site on this machine: ./site.sh start | stop | test
#   start  builds the site, starts MariaDB (made with db/schema.sql on first start), Mono's ASP.NET
#          (fastcgi-mono-server4) and nginx, all on 127.0.0.1, and leaves them serving at
#          http://127.0.0.1:8080/challanreport.aspx?ChallanID=N
#   stop   stops what start started
#   test   start, load the tests' data (tests/data.sql), run the tests, stop
set -euo pipefail
root="$(cd "$(dirname "$0")" && pwd)"
run="$root/.run"
# The database's port and account are those of the connection string in src/Web.config.
db_port=3307
site_port=8080

sql() { mariadb --no-defaults --socket="$run/mysqld.sock" -u root "$@"; }

start() {
    mkdir -p "$run/tmp"
    dotnet build "$root/src/ChallanReport.csproj" -nologo -v quiet
    local fresh=0
    if [ ! -d "$run/db" ]; then
        mariadb-install-db --no-defaults --datadir="$run/db" --user="$(id -un)" --lower-case-table-names=1 \
            --auth-root-authentication-method=normal --skip-test-db > "$run/install-db.log"
        fresh=1
    fi
    mariadbd --no-defaults --datadir="$run/db" --socket="$run/mysqld.sock" --pid-file="$run/mysqld.pid" \
        --port=$db_port --bind-address=127.0.0.1 --skip-name-resolve --lower-case-table-names=1 \
        --log-error="$run/mysqld.log" --user="$(id -un)" &
    for _ in $(seq 60); do mariadb-admin --no-defaults --socket="$run/mysqld.sock" -u root ping >/dev/null 2>&1 && break; sleep 1; done
    if [ $fresh = 1 ]; then
        sql -e "CREATE DATABASE labdb; CREATE USER 'lab'@'127.0.0.1' IDENTIFIED BY 'lab';
                GRANT ALL ON labdb.* TO 'lab'@'127.0.0.1';"
        sql labdb < "$root/db/schema.sql"
    fi
    fastcgi-mono-server4 --applications=/:"$root/src" --socket=unix:"$run/fastcgi.sock" \
        --logfile="$run/fastcgi.log" > "$run/fastcgi.out" 2>&1 &
    echo $! > "$run/fastcgi.pid"
    cat > "$run/nginx.conf" <<CONF
user $(id -un);
worker_processes 1;
pid $run/nginx.pid;
events { }
http {
    access_log off;
    client_body_temp_path $run/tmp/body;
    fastcgi_temp_path $run/tmp/fastcgi;
    proxy_temp_path $run/tmp/proxy;
    uwsgi_temp_path $run/tmp/uwsgi;
    scgi_temp_path $run/tmp/scgi;
    server {
        listen 127.0.0.1:$site_port;
        root $root/src;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_pass unix:$run/fastcgi.sock;
        }
    }
}
CONF
    nginx -c "$run/nginx.conf" -e "$run/nginx.log"
    # The first request compiles the pages.
    for _ in $(seq 120); do
        curl -fs -o /dev/null "http://127.0.0.1:$site_port/frmLogin.aspx" && break
        sleep 1
    done
    curl -fs -o /dev/null "http://127.0.0.1:$site_port/frmLogin.aspx"
    echo "serving http://127.0.0.1:$site_port/challanreport.aspx?ChallanID=N"
}

stop() {
    [ -f "$run/nginx.pid" ] && nginx -c "$run/nginx.conf" -e "$run/nginx.log" -s stop || true
    [ -f "$run/fastcgi.pid" ] && kill "$(cat "$run/fastcgi.pid")" 2>/dev/null || true
    [ -f "$run/mysqld.pid" ] && kill "$(cat "$run/mysqld.pid")" 2>/dev/null || true
    rm -f "$run/fastcgi.pid" "$run/fastcgi.sock"
    for _ in $(seq 30); do [ -e "$run/mysqld.pid" ] || break; sleep 1; done
}

case "${1:-}" in
    start) start ;;
    stop) stop ;;
    test)
        start
        trap stop EXIT
        sql labdb < "$root/tests/data.sql"
        dotnet test "$root/tests/ChallanReport.Tests" -nologo
        ;;
    *) echo "usage: $0 start|stop|test" >&2; exit 2 ;;
esac
