#!/usr/bin/env bash
# Test servers for FTP, SFTP and HTTP (tests/Workflow.Tests/TransferTests.cs), on 127.0.0.1 only:
#   local user "wftransfer", password "wfpass", home /srv/wftransfer (writable)
#   FTP  (vsftpd)  127.0.0.1:2121, chrooted to the home:   ftp://127.0.0.1:2121/<path>
#   SFTP (sshd)    127.0.0.1:2222, password or key file:  sftp://127.0.0.1:2222/srv/wftransfer/<path>
#                  key file /srv/wftransfer-key/id_ed25519 (no pass phrase)
#   HTTP (python)  127.0.0.1:8089 serves /srv/wftransfer; /geschuetzt/ needs basic auth wftransfer:wfpass;
#                  POST/PUT answer "<method> <content type>" and the body they got
# Idempotent: a server already listening is left alone. The servers run on in the background.
set -euo pipefail
user=wftransfer
pass=wfpass
home=/srv/wftransfer
keydir=/srv/wftransfer-key

listening() { ss -ltn | grep -q "127.0.0.1:$1 "; }

id "$user" >/dev/null 2>&1 || useradd -d "$home" -s /bin/bash "$user"
echo "$user:$pass" | chpasswd
mkdir -p "$home/geschuetzt" "$keydir"
chown "$user:$user" "$home" "$home/geschuetzt"

# key file for SFTP: Ed25519, which SSH.NET 2020 does in managed code (its ECDSA needs Windows CNG, its RSA signs
# with SHA-1 only, which OpenSSH refuses)
if [ ! -f "$keydir/id_ed25519" ]; then
  ssh-keygen -q -t ed25519 -N "" -f "$keydir/id_ed25519"
fi
mkdir -p "$home/.ssh"
cp "$keydir/id_ed25519.pub" "$home/.ssh/authorized_keys"
chown -R "$user:$user" "$home/.ssh"
chmod 700 "$home/.ssh"; chmod 600 "$home/.ssh/authorized_keys"

# FTP
cat > /etc/vsftpd-wftransfer.conf <<CONF
listen=YES
listen_address=127.0.0.1
listen_port=2121
background=YES
anonymous_enable=NO
local_enable=YES
write_enable=YES
local_umask=022
chroot_local_user=YES
allow_writeable_chroot=YES
pasv_enable=YES
pasv_address=127.0.0.1
pasv_min_port=40100
pasv_max_port=40199
pam_service_name=vsftpd
secure_chroot_dir=/var/run/vsftpd/empty
seccomp_sandbox=NO
isolate=NO
isolate_network=NO
CONF
mkdir -p /var/run/vsftpd/empty
listening 2121 || /usr/sbin/vsftpd /etc/vsftpd-wftransfer.conf

# SFTP
[ -f /etc/ssh/ssh_host_ecdsa_key ] || ssh-keygen -A
cat > /etc/ssh/sshd_config_wftransfer <<CONF
ListenAddress 127.0.0.1:2222
HostKey /etc/ssh/ssh_host_ecdsa_key
HostKey /etc/ssh/ssh_host_ed25519_key
HostKey /etc/ssh/ssh_host_rsa_key
PidFile /run/sshd-wftransfer.pid
AllowUsers $user
PasswordAuthentication yes
PubkeyAuthentication yes
KbdInteractiveAuthentication no
UsePAM yes
Subsystem sftp internal-sftp
CONF
mkdir -p /run/sshd
listening 2222 || /usr/sbin/sshd -f /etc/ssh/sshd_config_wftransfer

# HTTP
mkdir -p /usr/local/lib/wftransfer
cat > /usr/local/lib/wftransfer/httpserver.py <<'PY'
import base64, functools, http.server, sys
root, auth = sys.argv[1], base64.b64encode(sys.argv[2].encode()).decode()

class Handler(http.server.SimpleHTTPRequestHandler):
    # HTTP/1.1 with lengths: Mono's client retries a 401 with credentials on a kept-alive connection
    protocol_version = "HTTP/1.1"

    def _allowed(self):
        if not self.path.startswith("/geschuetzt/") or self.headers.get("Authorization") == "Basic " + auth:
            return True
        self.send_response(401)
        self.send_header("WWW-Authenticate", 'Basic realm="wftransfer"')
        self.send_header("Content-Length", "0")
        self.end_headers()
        return False

    def do_GET(self):
        if self._allowed():
            super().do_GET()

    def do_HEAD(self):
        if self._allowed():
            super().do_HEAD()

    def do_POST(self):
        if not self._allowed():
            return
        body = self.rfile.read(int(self.headers.get("Content-Length") or 0))
        answer = ("%s %s\n" % (self.command, self.headers.get("Content-Type"))).encode() + body
        self.send_response(200)
        self.send_header("Content-Type", "text/plain; charset=utf-8")
        self.send_header("Content-Length", str(len(answer)))
        self.end_headers()
        self.wfile.write(answer)

    do_PUT = do_POST

http.server.ThreadingHTTPServer(("127.0.0.1", 8089), functools.partial(Handler, directory=root)).serve_forever()
PY
if ! listening 8089; then
  setsid nohup python3 /usr/local/lib/wftransfer/httpserver.py "$home" "$user:$pass" >/var/log/wftransfer-http.log 2>&1 < /dev/null &
fi

for port in 2121 2222 8089; do
  for _ in $(seq 50); do listening $port && break; sleep 0.1; done
  listening $port || { echo "setup-transfer: nothing listens on 127.0.0.1:$port" >&2; exit 1; }
done
